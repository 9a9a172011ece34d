/*
 * Provides the shared fixture for the scene tests. Each test resets the engine, then builds
 * objects with helpers that add box colliders, set fields by reflection, and wire a
 * GameCommunicator to its death and win images. Run advances simulated time in frames, and
 * LoadLevel hooks scene loads so each load builds a fresh communicator and player.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and makes its own few objects, as a scene file would.
public abstract class SceneTest
{
    protected PlayerController player;
    protected GameObject deathCanvas;
    protected Image deathBG, deathText, winImage;

    protected SceneTest()
    {
        Engine.Reset();
    }

    protected static void Run(float seconds)
    {
        // Frames are 0.02 s, so seconds round to a frame count: Run(0.22f) runs 11 frames and
        // Run(0.74f) runs 37, while anything under 0.01 s runs none.
        for (int frame = 0; frame < (int)MathF.Round(seconds / 0.02f); frame++)
        {
            Engine.Frame();
        }
    }

    // Sets a serialized field, public or not.
    protected static T Set<T>(T target, string field, object value)
    {
        // GetField returns null for a wrong name, so a misspelled field fails here with a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    protected static GameObject Make(string name, float x = 0f, string tag = "Untagged", bool trigger = false)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, 0f, 0f);
        // Every made object has a BoxCollider, so GetComponent<Collider> finds one, and trigger
        // chooses between trigger and solid contact.
        obj.AddComponent<BoxCollider>().isTrigger = trigger;
        return obj;
    }

    protected static GameObject Hidden(string name)
    {
        var obj = new GameObject(name);
        // Objects start inactive so that tests can assert that the code under test turned them on.
        obj.SetActive(false);
        return obj;
    }

    protected static Collider Player(float x = 0f) => Make("Player", x, "Player").GetComponent<Collider>();

    protected static PlayerController Controller()
    {
        var player = Make("Player", 0f, "Player");
        var controller = player.AddComponent<PlayerController>();
        Set(controller, "_rb", player.AddComponent<Rigidbody>());
        return Set(controller, "_animator", player.AddComponent<Animator>());
    }

    // A level with a GameCommunicator and the player, made again on each load.
    protected void LoadLevel()
    {
        SceneManager.scenesInBuild = new[] { "Level", "Next" };
        // The handler stays subscribed, so every later load, including a reload, builds a new
        // communicator and player.
        SceneManager.sceneLoaded += scene =>
        {
            Communicator();
            player = Controller();
        };
        SceneManager.LoadScene("Level");
        Engine.Frame();
    }

    protected void Communicator()
    {
        deathCanvas = Hidden("DeathCanvas");
        deathBG = new GameObject("DeathBG").AddComponent<Image>();
        // deathText and winImage start hidden while deathBG starts active, and the death and win
        // paths must turn them on.
        deathText = Hidden("DeathText").AddComponent<Image>();
        winImage = Hidden("WinImage").AddComponent<Image>();
        var communicator = new GameObject("GameCommunicator").AddComponent<GameCommunicator>();
        Set(communicator, "deathCanvas", deathCanvas);
        Set(communicator, "deathBG", deathBG);
        Set(communicator, "deathTextImage", deathText);
        Set(communicator, "winImage", winImage);
    }
}
