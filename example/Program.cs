/*
 * Runs the game's scripts from the command line: the first argument picks a scene, load builds it
 * from named placeholder objects, clips, styles and textures, and each line of standard input then
 * feeds input or runs frames through run. Host keeps the scene, input and drawn list, so load
 * empties them before it builds. Host.loadLevel points back at load, so a level change that a
 * script asks for is rebuilt by the same builders at the end of a frame. When input ends, show
 * prints the last frame's drawing and the active objects.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game's scripts: builds a scene with blank placeholder art, reads
/// input commands from standard input, one a line, and runs frames of 1/60 s.
/// </summary>
public static class Program
{
    static readonly string[] levels = { "menu", "gamePlay", "achievements" };
    /// <summary>
    /// Zero scale adds nothing to the half-size sum in Host's overlap test.
    /// </summary>
    static readonly Vector3 none = Vector3.zero;

    public static int Main(string[] args)
    {
        // With no argument the empty string isn't in levels, so IndexOf gives -1 and the usage
        // line is printed with exit code 2.
        int level = Array.IndexOf(levels, args.Length > 0 ? args[0] : "");
        if (level < 0)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- menu|gamePlay|achievements < commands");
            return 2;
        }
        load(level);
        // The scene's first frame is drawn at once, as the engine shows a loaded scene.
        Host.frame();
        string line;
        while ((line = Console.ReadLine()) != null)
            run(line);
        show();
        return 0;
    }

    /// <summary>Builds level 0 (menu), 1 (gamePlay) or 2 (achievements) in place of the last one.</summary>
    public static void load(int level)
    {
        // Clears objects, coroutines, pending destroys, contacts, tap, time and input, so nothing
        // from the last level carries over.
        Host.clear();
        // Set on each load so that a pending level is built here after a frame's OnGUI pass.
        Host.loadLevel = load;
        Application.loadedLevel = level;
        Application.loadedLevelName = levels[level];
        Console.WriteLine("loaded " + levels[level]);
        if (level == 0)
            menu();
        else if (level == 1)
            gamePlay();
        else
            achievementsList();
    }

    /// <summary>
    /// wait S, hold KEY, release KEY, axis NAME VALUE, touches N, tilt X, platform NAME, click X Y,
    /// show.
    /// </summary>
    public static void run(string line)
    {
        // Empty entries are dropped, so extra spaces are ignored and a blank line gives no words
        // and returns.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        switch (w[0])
        {
            case "wait":
                // Seconds become whole frames: "wait 0.5" gives 0.5/(1/60) = 30 frames, while
                // "wait 0.005" rounds to 0 and a negative value also runs none.
                for (int i = Mathf.RoundToInt(number(w[1]) / Host.frameTime); i > 0; i--)
                    Host.frame();
                break;
            case "hold":
                // The key stays held for GetKey until released; Enum.Parse throws on names outside
                // KeyCode.
                Input.held.Add(Enum.Parse<KeyCode>(w[1]));
                break;
            case "release":
                Input.held.Remove(Enum.Parse<KeyCode>(w[1]));
                // released lasts one frame, since Host.frame clears it after the GUI pass.
                Input.released.Add(Enum.Parse<KeyCode>(w[1]));
                break;
            case "axis":
                // The value stays for every later frame until it is set again or a level is
                // loaded.
                Input.axes[w[1]] = number(w[2]);
                break;
            case "touches":
                Input.touchCount = int.Parse(w[1]);
                break;
            case "tilt":
                Input.acceleration = new Vector3(number(w[1]), 0, 0);
                break;
            case "platform":
                Application.platform = Enum.Parse<RuntimePlatform>(w[1]);
                break;
            case "click":
                // The next frame takes the tap into GUI.tap and clears it; the first button drawn
                // whose rect holds the point consumes it.
                Host.tap = new Vector2(number(w[1]), number(w[2]));
                break;
            case "show":
                show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>What the last frame drew, then each active object's name and position.</summary>
    public static void show()
    {
        // Holds only the last frame's calls, because Host.frame clears it before OnGUI.
        foreach (Drawn d in Host.drawn)
            Console.WriteLine(d);
        // Prefabs are not in the scene, so only inactive objects and prefabs are skipped.
        foreach (GameObject g in Host.scene)
            if (g.activeSelf)
                Console.WriteLine("object " + g.name + " " + g.transform.position);
    }

    static void gamePlay()
    {
        // The road spans z 0 to 2000, so the rider at z 0 overlaps it in all three axes from the
        // first frame and gets one OnCollisionEnter.
        add("road", new Vector3(0, 0, 1000), new Vector3(10, 0.2f, 2000));
        GameObject rider = add("player", Vector3.zero, Vector3.one);
        rider.AddComponent<AudioSource>().loop = true;
        Player player = rider.AddComponent<Player>();
        player.normalSpeed = clip("normalSpeed");
        player.highSpeed = clip("highSpeed");
        player.crash = clip("crash");
        player.rockets = add("rockets", Vector3.zero, none);
        // Inactive objects get no messages and no collisions until SetActive(true).
        player.rockets.SetActive(false);
        player.shield = add("shield", Vector3.zero, none);
        player.shield.SetActive(false);
        player.body = add("body", Vector3.zero, none);
        // A prefab stays out of the scene, so its body and Rigidbody run only in copies made by
        // Instantiate.
        player.bodyIns = Host.prefab("wreck");
        player.bodyIns.AddComponent<body>();
        player.bodyIns.AddComponent<Rigidbody>();
        player.fireExp = Host.prefab("explosion");
        player.fireExp.SetActive(false);

        GameObject blast = Host.prefab("blast");
        // With car depth 2 and rider depth 1, a car is touched once the centres are within 1.5 in
        // z; the car at x 3 stays clear of a rider at x 0, since the limit in x is 1.
        foreach (Vector3 at in new[] { new Vector3(0, 0, 30), new Vector3(0, 0, 34), new Vector3(3, 0, 20) })
        {
            GameObject car = add("car", at, new Vector3(1, 1, 2));
            car.tag = "traffic";
            Traffic traffic = car.AddComponent<Traffic>();
            traffic.blastSound = clip("blast");
            traffic.blastEffect = blast;
        }
        for (int i = 0; i < 5; i++)
            add("gem", new Vector3(0, 0, 5 + 2 * i), new Vector3(0.5f, 0.5f, 0.5f)).AddComponent<collectCoin>();

        GameObject manager = add("A_Manager", Vector3.zero, none);
        manager.AddComponent<GM>();
        achievementsOn(manager);
        add("SpeedoMeter", Vector3.zero, none).AddComponent<speedo>();
        add("oneTwoThree", Vector3.zero, none).AddComponent<oneTwoThree>();
        MissileSystem missiles = add("MissileSystem", Vector3.zero, none).AddComponent<MissileSystem>();
        missiles.missileStyle = style("missileButton");
        missiles.missile = Host.prefab("missile");
        // Instantiate copies tag and scale, so each clone keeps "missile" and 0.3 x 0.3 x 1.
        missiles.missile.tag = "missile";
        missiles.missile.transform.localScale = new Vector3(0.3f, 0.3f, 1);
    }

    static void menu()
    {
        // playSound matches by clip name, so only "button" can sound.
        add("AudioPlayer", Vector3.zero, none).AddComponent<AudioPlayer>().clips = new[] { clip("button") };
        FocalAds ads = add("FocalAds", Vector3.zero, none).AddComponent<FocalAds>();
        ads.adStyle = style("ad");
        ads.emptyStyle = style("empty");
        ads.closeStyle = style("close");
        ads.bubbleStyle = style("bubble");
        ads.notificationSound = clip("notification");
        ads.BubbleSound = clip("bubblePop");
        adsPopup popup = add("adsPopup", Vector3.zero, none).AddComponent<adsPopup>();
        popup.skin = new GUISkin();
        popup.exitStyle = style("exit");
        achievementsOn(add("achievements", Vector3.zero, none));
    }

    static void achievementsList()
    {
        achievementsScene list = add("achievementsScene", Vector3.zero, none).AddComponent<achievementsScene>();
        list.tickIcons = new Texture[] { art("lockedTick"), art("unlockedTick") };
        // Index 0 is grey and 1 green, in the same order as tickIcons.
        list.achStyles = new[] { new Color(0.5f, 0.5f, 0.5f), new Color(0, 1, 0) };
        list.font = new Font { name = "font" };
        list.back = art("back");
        list.titleBg = art("titleBg");
    }

    static void achievementsOn(GameObject owner)
    {
        owner.AddComponent<AudioSource>().clip = clip("unlock");
        achievements list = owner.AddComponent<achievements>();
        list.skin = new GUISkin();
        list.noty = style("noty");
    }

    /// <summary>An object in the scene; one of size zero touches nothing.</summary>
    static GameObject add(string name, Vector3 at, Vector3 size)
    {
        // The constructor adds the object to Host.scene, so it is live from the next frame.
        GameObject g = new GameObject(name);
        g.transform.position = at;
        g.transform.localScale = size;
        return g;
    }

    static AudioClip clip(string name)
    {
        return new AudioClip { name = name };
    }

    static Texture2D art(string name)
    {
        return new Texture2D(1, 1, TextureFormat.RGBA32, false) { name = name };
    }

    static GUIStyle style(string name)
    {
        return new GUIStyle { name = name };
    }

    static float number(string s)
    {
        // Invariant culture reads "0.5" the same whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
