/*
 * Checks the player-side components. It covers velocity from the two input axes, the follow
 * camera's fixed offset and its time scale reset, and the spikes death sequence through the
 * GameCommunicator with its reload. It also covers the victory fade and scene change, and a fall
 * volume that kills only the player. LoadLevel rebuilds the communicator and the player on every
 * scene load, so the reload can be detected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void PlayerControllerAndPlayerMovementMoveOnSwappedAxes()
    {
        var player = Set(Controller(), "_speed", 3f);
        var body = player.GetComponent<Rigidbody>();
        body.linearVelocity = new Vector3(0f, -2f, 0f);
        var other = Make("Other").AddComponent<Rigidbody>();
        other.gameObject.AddComponent<PlayerMovement>();
        Input.SetAxis("Horizontal", 1f);
        Input.SetAxis("Vertical", 0.5f);
        Run(0.2f);
        // x is minus Vertical times speed and z is Horizontal times speed, so speed 3 gives (-1.5,
        // -2, 3) with the falling y kept, while PlayerMovement gives (-2.5, 0, 5), as from a speed
        // of 5 with y zeroed.
        Assert.Equal(new Vector3(-1.5f, -2f, 3f), body.linearVelocity);
        Assert.Equal(new Vector3(-2.5f, 0f, 5f), other.linearVelocity);
        Assert.Equal(1.5f, player.GetComponent<Animator>().GetFloat("Speed"));
        // 100 degrees a second for 0.2 s, toward -26.6 degrees.
        Assert.Equal(340f, player.transform.rotation.eulerAngles.y, 0);
    }

    [Fact]
    public void CameraKeepsItsOffsetAndRestoresTimeScale()
    {
        var player = Make("Player", 1f).transform;
        var camera = Set(new GameObject("Camera").AddComponent<FollowPlayer>(), "pTransform", player);
        camera.transform.position = new Vector3(0f, 10f, -5f);
        Time.timeScale = 0.5f;
        Engine.Frame();
        // One frame at time scale 0.5 is enough for the camera to set it back to 1.
        Assert.Equal(1f, Time.timeScale);
        player.position = new Vector3(4f, 0f, 2f);
        Engine.Frame();
        // The start offset is (0, 10, -5) minus the player's (1, 0, 0), which is (-1, 10, -5), so
        // with the player at (4, 0, 2) the camera sits at (3, 10, -3).
        Assert.Equal(new Vector3(3f, 10f, -3f), camera.transform.position);
    }

    [Fact]
    public void SpikesPlayTheDeathSequenceOnceThenReloadTheLevel()
    {
        LoadLevel();
        var first = GameCommunicator.Instance;
        var spikes = new Collision(Make("Spikes", 3f, "spikes").GetComponent<Collider>());
        player.gameObject.SendMessage("OnCollisionEnter", spikes);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(deathCanvas.activeSelf);

        // The fades run in real time: 2 s for the background, then 1.8 s for the text.
        Run(1f);
        Assert.InRange(deathBG.color.a, 0.45f, 0.55f);
        // A second hit halfway through the fade must not restart the sequence, and the background
        // still reaches full alpha at about 2.1 s.
        player.gameObject.SendMessage("OnCollisionEnter", spikes);
        Run(1.1f);
        Assert.Equal(1f, deathBG.color.a);
        Assert.True(deathText.gameObject.activeSelf);
        Run(1.5f);
        Assert.InRange(deathText.color.a, 0.8f, 0.95f);
        // 3.6 s in, the first communicator still exists, and 15 frames later the reload has
        // destroyed it and made a new Instance.
        Assert.True(first);

        Run(0.3f);
        Assert.False(first);
        Assert.True(GameCommunicator.Instance);
    }

    [Fact]
    public void VictoryFadesInTheWinImageAndLoadsTheNextScene()
    {
        LoadLevel();
        player.gameObject.SendMessage("OnCollisionEnter", new Collision(Make("Victory", 3f, "Victory").GetComponent<Collider>()));
        Assert.Equal(0.42f, Time.timeScale);
        Assert.True(winImage.gameObject.activeSelf);

        // fadeDuration is 1.5 s of real time.
        Run(0.74f);
        // 37 frames is 0.74 s, about half the fade, and 40 more frames pass its end, which
        // restores the time scale and loads build index 1.
        Assert.InRange(winImage.color.a, 0.45f, 0.55f);
        Run(0.8f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FallVolumeKillsOnlyThePlayerWhenThereIsACommunicator()
    {
        var fall = Make("FallVolume", trigger: true).AddComponent<FallDeath>().gameObject;
        var player = Player();
        fall.SendMessage("OnTriggerEnter", player);
        // With no GameCommunicator yet, touching the player leaves the time scale at 1.
        Assert.Equal(1f, Time.timeScale);

        Communicator();
        // An untagged collider is ignored.
        fall.SendMessage("OnTriggerEnter", Make("Enemy").GetComponent<Collider>());
        Assert.Equal(1f, Time.timeScale);
        fall.SendMessage("OnTriggerEnter", player);
        Assert.Equal(0.5f, Time.timeScale);
    }
}
