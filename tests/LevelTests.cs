using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void CoinHoversBetweenItsHeightAndHoverHeight()
    {
        var coin = new GameObject("Coin").AddComponent<Rotate_n_Hover>();
        float low = float.MaxValue, high = float.MinValue;
        for (int frame = 0; frame < 250; frame++)
        {
            Engine.Frame();
            low = System.Math.Min(low, coin.transform.position.y);
            high = System.Math.Max(high, coin.transform.position.y);
        }
        Assert.InRange(low, 0f, 0.05f);
        Assert.InRange(high, 0.45f, 0.5f);
    }
}
