using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    private static int Bullets() => Object.FindObjectsOfType<Bullet>().Count(b => b.gameObject.name == "Bullet(Clone)");

    [Fact]
    public void MageFacesThePlayerAndShootsBulletsThatKill()
    {
        Communicator();
        var player = Player(5f);
        var mage = new GameObject("Mage").AddComponent<EnemyRanged>();
        mage.pTransform = player.transform;
        mage.firePoint = mage.transform;
        mage.bulletPrefab = Make("Bullet", -50f, trigger: true);
        mage.bulletPrefab.AddComponent<Bullet>();

        Engine.Frame();
        Assert.Equal(90f, mage.transform.rotation.eulerAngles.y, 1);
        Assert.Equal(1, Bullets());

        Run(0.9f);
        Assert.Equal(1, Bullets());
        var bullet = Object.FindObjectsOfType<Bullet>().Last();
        Assert.Equal(new Vector3(9f, 0f, 0f), bullet.transform.position);

        Run(0.2f);
        Assert.Equal(2, Bullets());

        bullet.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(deathCanvas.activeSelf);
    }
}
