/*
 * Builds level pieces by hand and steps simulated frames to check their motion and triggers. It
 * covers the coin's hover bounds and the mask pickups that open doors and swap which enemies are
 * active. It also covers two trap plates with their traps, per-axis rotation speeds, and the
 * GameManager's first state event and its rejection of unknown states. The Trap helper puts each
 * controller on its plate and checks that the trap starts inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void CoinHoversBetweenItsHeightAndHoverHeight()
    {
        var coin = new GameObject("Coin").AddComponent<Rotate_n_Hover>();
        float low = float.MaxValue, high = float.MinValue;
        // Tracking the lowest and highest y over 250 frames gives the hover range, which must run
        // from about the base height 0 up to about 0.5.
        for (int frame = 0; frame < 250; frame++)
        {
            Engine.Frame();
            low = Math.Min(low, coin.transform.position.y);
            high = Math.Max(high, coin.transform.position.y);
        }
        Assert.InRange(low, 0f, 0.05f);
        Assert.InRange(high, 0.45f, 0.5f);
    }

    [Fact]
    public void MaskHalvesOpenTheDoorsAndWakeTheEnemies()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.door1 = Make("Door1");
        manager.door2 = Make("Door2");
        var barbarian = new GameObject("Barbarian").AddComponent<EnemyCharge>();
        barbarian.enabled = false;
        manager.enemiesBarbariens = new[] { barbarian };
        manager.enemyMages = Hidden("Mages");
        GameObject half = Hidden("HalfMask"), full = Hidden("FullMask");
        GameObject Pickup(bool isFullMask)
        {
            // Set writes fields by reflection, so these names must match WearMask's fields
            // exactly.
            var pickup = Set(Make("Pickup", trigger: true).AddComponent<WearMask>(), "isFullMask", isFullMask);
            Set(pickup, "HalfMask", half);
            return Set(pickup, "FullMask", full).gameObject;
        }
        GameObject halfPickup = Pickup(false), fullPickup = Pickup(true);
        var player = Player();

        halfPickup.SendMessage("OnTriggerEnter", player);
        Assert.True(half.activeSelf);
        Assert.False(halfPickup.activeSelf);
        // The half mask acts at once: door1's collider goes off and the disabled barbarian is
        // enabled, while the door's turn plays out over the following frames.
        Assert.False(manager.door1.GetComponent<BoxCollider>().enabled);
        Assert.True(barbarian.enabled);
        Run(1.5f);
        // After 75 frames door1 is mid-turn, and after 155 frames in all it rests at 90 degrees.
        Assert.InRange(manager.door1.transform.rotation.eulerAngles.y, 30f, 80f);
        Run(1.6f);
        Assert.Equal(90f, manager.door1.transform.rotation.eulerAngles.y, 1);

        fullPickup.SendMessage("OnTriggerEnter", player);
        Assert.True(full.activeSelf);
        Assert.False(half.activeSelf);
        Assert.False(manager.door2.GetComponent<BoxCollider>().enabled);
        Assert.True(manager.enemyMages.activeSelf);
        // The full mask turns the barbarians off again and wakes the mages instead.
        Assert.False(barbarian.enabled);
        Run(10.1f);
        // After 505 more frames door2 has risen to y 2.
        Assert.Equal(2f, manager.door2.transform.position.y, 2);
    }

    [Fact]
    public void TrapPlateSinksThenTheTrapBobsAndFiresOnce()
    {
        var (plate, trap) = Trap<TrapController>();
        var player = Player();
        plate.SendMessage("OnTriggerEnter", player);
        // After 5 frames the trap is still off, and after 11 frames (0.22 s) it is on with the
        // plate sunk to -0.33.
        Run(0.1f);
        Assert.False(trap.activeSelf);
        Run(0.12f);
        Assert.Equal(-0.33f, plate.transform.position.y, 2);
        Assert.True(trap.activeSelf);

        // A second trigger must not restart the sequence: the plate stays at -0.33, and 400 frames
        // later the trap's bob has ended near y 0.
        plate.SendMessage("OnTriggerEnter", player);
        Run(4f);
        Assert.InRange(trap.transform.position.y, 0.14f, 0.15f);
        Run(4f);
        Assert.InRange(trap.transform.position.y, 0f, 0.01f);
        Assert.Equal(-0.33f, plate.transform.position.y, 2);
    }

    [Fact]
    public void Trap2StretchesInFiveLegsThenSnapsBackAndTurnsOff()
    {
        var (plate, trap) = Trap<Trap2Controller>();
        plate.SendMessage("OnTriggerEnter", Player());
        // After 11 frames the plate has sunk to -0.5 and hidden itself, and the trap is on.
        Run(0.22f);
        Assert.False(plate.activeSelf);
        Assert.True(trap.activeSelf);
        Assert.Equal(-0.5f, plate.transform.position.y, 2);

        var collider = trap.GetComponent<BoxCollider>();
        Run(0.6f);
        // After 30 more frames the collider's z size is between 0.06 and 0.1, and after 20 frames
        // beyond that the trap's z scale is about 120.
        Assert.InRange(collider.size.z, 0.06f, 0.1f);
        Run(0.4f);
        Assert.InRange(trap.transform.localScale.z, 119f, 120f);
        Run(3.5f);
        Assert.True(collider.enabled);
        Run(0.8f);
        // 276 frames after the trigger, the z scale and collider size are back to 1 and the
        // collider is off.
        Assert.Equal(1f, trap.transform.localScale.z);
        Assert.Equal(1f, collider.size.z);
        Assert.False(collider.enabled);
    }

    [Fact]
    public void RotateTurnsByItsSpeedsInDegreesASecond()
    {
        var speeds = new[] { new Vector3(40f, 0f, 0f), new Vector3(0f, 40f, 0f), new Vector3(0f, 0f, 40f) };
        var spinners = speeds.Select(speed =>
        {
            var rotate = new GameObject("Rotate").AddComponent<Rotate>();
            rotate.rotationSpeedX = speed.x;
            rotate.rotationSpeedY = speed.y;
            rotate.rotationSpeedZ = speed.z;
            return rotate.transform;
        }).ToArray();
        Run(0.5f);
        for (int i = 0; i < speeds.Length; i++)
        {
            // Each spinner turns on one axis only, so 25 frames at 40 degrees a second put 20
            // degrees on that axis.
            Assert.True(Vector3.Distance(speeds[i] * 0.5f, spinners[i].rotation.eulerAngles) < 0.01f);
        }
    }

    [Fact]
    public void GameManagerStartsInMainMenuAndRejectsUnknownStates()
    {
        var raised = new List<GameManager.GameState>();
        Action<GameManager.GameState> record = raised.Add;
        // The event is static, so the handler is removed again before the assertions to keep later
        // GameManagers from recording into this list.
        GameManager.OnGameStateChanged += record;
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Frame();
        Assert.Equal(GameManager.GameState.MainMenu, manager.State);
        // Casting 7 gives a state that UpdateGameState must reject, and the final check shows that
        // no event was raised for it.
        Assert.Throws<ArgumentOutOfRangeException>(() => manager.UpdateGameState((GameManager.GameState)7));
        GameManager.OnGameStateChanged -= record;
        Assert.Equal(new[] { GameManager.GameState.MainMenu }, raised);
    }

    // A trap whose controller sits on its plate, as the start makes it.
    private static (GameObject plate, GameObject trap) Trap<T>() where T : Component, new()
    {
        var plate = Make("Plate", trigger: true);
        var trap = Make("Trap");
        // Set returns the controller so it can be chained, and the plate is its own trigger.
        var controller = Set(plate.AddComponent<T>(), "trapTrigger", plate);
        Set(controller, "Trap", trap);
        Engine.Frame();
        Assert.False(trap.activeSelf);
        return (plate, trap);
    }
}
