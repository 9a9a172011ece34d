// The start: does Unity's part for the game's scripts. It makes each scene's objects as its scene
// file would, and runs frames, keys and contacts from the commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    /// <summary>
    /// Set by Application.quitting, which Application.Quit raises. Once it is true, the loop reads
    /// no further line and the state is not printed again.
    /// </summary>
    static bool quit;

    static void Main()
    {
        // Build indices follow this order, so LoadScene(0) opens MainMenu. A LoadScene by a name
        // missing from this list prints an error and loads nothing.
        SceneManager.scenesInBuild = new[] { "MainMenu", "BackStoryScroller", "SampleScene" };
        // Build runs from SceneManager.LoadPending at the end of a frame, after every old
        // GameObject has been removed, so it must be registered before the first load.
        SceneManager.sceneLoaded += Build;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(0);
        // LoadScene only marks the scene as pending: this first frame is what clears the scene and
        // builds MainMenu before any command is read.
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces make no blank words, and a line of
            // only spaces is skipped without echo or print.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            switch (words[0])
            {
                case "click":
                    var menu = Object.FindObjectsOfType<MainMenuManager>().FirstOrDefault();
                    // Any second word other than start takes the quit branch. With no
                    // MainMenuManager in the scene, the ?. makes the click do nothing.
                    if (words[1] == "start") menu?.OnClickStartGameButton();
                    else menu?.OnClickQuitButton();
                    break;
                case "hold":
                    // For example, "hold Horizontal 0.5" keeps that axis at 0.5 until it is set
                    // again. The invariant culture makes the dot the decimal separator.
                    Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "press":
                    // The word space presses KeyCode.Space, and any other word presses the Submit
                    // button by name. The press is cleared at the end of the next frame, so a
                    // script sees it only if a frame is run.
                    Input.Press(words[1] == "space" ? KeyCode.Space : "Submit");
                    break;
                case "run":
                    // For example, "run 3" runs three frames of 0.02 seconds each, 0.06 seconds of
                    // unscaled time.
                    for (int frame = 0; frame < int.Parse(words[1]); frame++)
                    {
                        Engine.Frame();
                    }
                    break;
                case "touch":
                    Touch(words[1]);
                    break;
            }
            if (!quit)
            {
                Print();
            }
        }
    }

    // The player touches an object: a trigger gets OnTriggerEnter, a solid collider a collision.
    static void Touch(string name)
    {
        // Only an enabled collider on an active GameObject with exactly that name counts, and the
        // first in creation order wins.
        var target = Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.gameObject.name == name && c.enabled);
        var player = Object.FindObjectsOfType<PlayerController>().FirstOrDefault();
        // A missing target or player makes the touch do nothing. A trigger is handed the player's
        // Collider, while a solid target gives the player a Collision whose gameObject is the
        // target.
        if (target && player && target.isTrigger)
        {
            target.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        }
        else if (target && player)
        {
            player.gameObject.SendMessage("OnCollisionEnter", new Collision(target));
        }
    }

    static void Print()
    {
        var scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.name} ({scene.buildIndex}), timeScale {Time.timeScale.ToString(CultureInfo.InvariantCulture)}");
        // Only active GameObjects are listed, in creation order, so hidden ones such as the masks
        // do not appear.
        foreach (var obj in Object.FindObjectsOfType<GameObject>())
        {
            var t = obj.transform;
            Console.WriteLine($"  {obj.name} at {t.position} rotation {t.rotation.eulerAngles} scale {t.localScale}");
        }
    }

    // The level runs along +z: the player at 0, the pickups, the doors, the traps and the end.
    static void Build(Scene scene)
    {
        // Scenes are told apart by name, and any scene other than the first two builds the level.
        if (scene.name == "MainMenu")
        {
            new GameObject("MainMenu").AddComponent<MainMenuManager>();
            return;
        }
        if (scene.name == "BackStoryScroller")
        {
            var story = new GameObject("Story").AddComponent<StoryManager>();
            Set(story, "storyText", new GameObject("StoryText").transform);
            Set(story, "fadeOutPanel", new GameObject("FadePanel").AddComponent<Image>());
            Set(story, "music", new GameObject("Music").AddComponent<AudioSource>());
            return;
        }
        var player = Make("Player", 0f, tag: "Player");
        var controller = player.AddComponent<PlayerController>();
        Set(controller, "_rb", player.AddComponent<Rigidbody>());
        Set(controller, "_animator", player.AddComponent<Animator>());
        Set(controller, "_speed", 5f);
        var halfMask = Hidden("HalfMask");
        var fullMask = Hidden("FullMask");

        var camera = new GameObject("Camera").AddComponent<FollowPlayer>();
        // The camera starts 12 units above and 6 units behind the player's start.
        camera.transform.position = new Vector3(0f, 12f, -6f);
        Set(camera, "pTransform", player.transform);

        var communicator = new GameObject("GameCommunicator").AddComponent<GameCommunicator>();
        Set(communicator, "player", controller);
        Set(communicator, "deathCanvas", Hidden("DeathCanvas"));
        Set(communicator, "deathBG", new GameObject("DeathBG").AddComponent<Image>());
        Set(communicator, "deathTextImage", Hidden("DeathText").AddComponent<Image>());
        Set(communicator, "winImage", Hidden("WinImage").AddComponent<Image>());

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.door1 = Make("Door1", 10f);
        manager.door2 = Make("Door2", 20f);
        // The enemy is disabled, so the engine runs no Start or Update for it until it is enabled.
        // Its Awake has already run, because its GameObject is active.
        var barbarian = Make("Barbarian", 12f, trigger: true).AddComponent<EnemyCharge>();
        barbarian.enabled = false;
        barbarian.pTransform = player.transform;
        manager.enemiesBarbariens = new[] { barbarian };
        manager.enemyMages = Make("Mage", 22f);
        // The mage object is deactivated before EnemyRanged is added, so that component's Awake
        // waits until the object is first set active.
        manager.enemyMages.SetActive(false);
        var mage = manager.enemyMages.AddComponent<EnemyRanged>();
        mage.pTransform = player.transform;
        mage.firePoint = mage.transform;
        // Stands in for the bullet prefab asset, out of the way below the level.
        mage.bulletPrefab = Make("Bullet", 0f, -100f, trigger: true);
        mage.bulletPrefab.AddComponent<Bullet>();

        new GameObject("UIManager").AddComponent<UIManager>();
        // The half mask pickup is made first, at z 4, then the full mask pickup at z 16. Both
        // share the same two hidden mask objects.
        foreach (bool isFullMask in new[] { false, true })
        {
            var pickup = Make(isFullMask ? "FullMaskPickup" : "HalfMaskPickup", isFullMask ? 16f : 4f, trigger: true).AddComponent<WearMask>();
            Set(pickup, "isFullMask", isFullMask);
            Set(pickup, "HalfMask", halfMask);
            Set(pickup, "FullMask", fullMask);
        }
        Make("Spikes", 8f, tag: "spikes");
        Make("Victory", 30f, tag: "Victory");
        Make("FallVolume", 0f, -10f, trigger: true).AddComponent<FallDeath>();
        // Each trap's plate is a trigger, and its spikes-tagged object sits at the same z as a
        // solid collider.
        Trap(Make("Trap1Plate", 6f, trigger: true).AddComponent<TrapController>(), "Trap1", 6f);
        Trap(Make("Trap2Plate", 24f, trigger: true).AddComponent<Trap2Controller>(), "Trap2", 24f);
        var coin = Make("Coin", 2f, 1f, trigger: true);
        coin.AddComponent<Rotate>();
        coin.AddComponent<Rotate_n_Hover>();
    }

    /// <summary>
    /// The controller gets its own plate GameObject as trapTrigger. The parameter is typed as
    /// Component so that both trap controller types fit.
    /// </summary>
    static void Trap(Component controller, string name, float z)
    {
        Set(controller, "trapTrigger", controller.gameObject);
        Set(controller, "Trap", Make(name, z, tag: "spikes"));
    }

    /// <summary>
    /// Every object made here gets a BoxCollider, which is solid unless trigger is set. x is 0, so
    /// Make("Coin", 2f, 1f, trigger: true) sits at (0, 1, 2).
    /// </summary>
    static GameObject Make(string name, float z, float y = 0f, string tag = "Untagged", bool trigger = false)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(0f, y, z);
        obj.AddComponent<BoxCollider>().isTrigger = trigger;
        return obj;
    }

    /// <summary>
    /// An inactive GameObject defers Awake on the components added later until it is first set
    /// active, and it gets no updates meanwhile.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    // Sets a serialized field, as the scene file does.
    static void Set(object component, string field, object value)
    {
        // The field name must match the script's field exactly. A wrong name makes GetField return
        // null, and SetValue then throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }
}
