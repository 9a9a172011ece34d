/*
 * Builds one ranged enemy and two charging enemies against a Player collider. It checks their aim,
 * firing cadence, bullet travel, chase range and chase duration. It also checks that touching the
 * player sets the time scale to 0.5 and shows the death canvas.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    /// <summary>
    /// Counts only spawned copies, because the prefab also carries a Bullet but keeps the plain
    /// name "Bullet", while each Instantiate adds "(Clone)".
    /// </summary>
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

    [Fact]
    public void ChargerChasesInRangeForItsDurationOnlyThenStopsAndKills()
    {
        Communicator();
        var player = Player(10f);
        EnemyCharge Charger(float x)
        {
            var charger = Make("Barbarian", x, trigger: true).AddComponent<EnemyCharge>();
            charger.pTransform = player.transform;
            charger.followDuration = 1f;
            return charger;
        }
        // near starts 10 units from the player at x 10, and far starts 40 units away, which is
        // outside the chase range, so far never moves.
        EnemyCharge near = Charger(0f), far = Charger(-30f);
        Run(0.5f);
        // 25 frames of 0.02 s move near 2.5 units, which is about 5 units a second.
        Assert.Equal(2.5f, near.transform.position.x, 1);
        Assert.Equal(90f, near.transform.rotation.eulerAngles.y, 1);
        Run(1f);
        // The followDuration of 1 s caps the chase, so near stops around x 5 instead of reaching
        // the player.
        Assert.InRange(near.transform.position.x, 4.9f, 5.11f);
        Assert.Equal(-30f, far.transform.position.x);

        near.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal(0.5f, Time.timeScale);
    }
}
