// The host: it does the engine's part of running the game on the stand-in in stubs/. It builds each
// scene in code with the game's scripts, as the Unity scene holds them (sprites are blank
// placeholders), steps frames of 1/60 s and feeds the keys and button presses read from its input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame is 1/60 s; Play turns seconds into a whole count of these frames, and every click
    /// takes exactly one frame.
    /// </summary>
    const float Frame = 1 / 60f;
    /// <summary>
    /// Maps a button name to its object and click action. Build refills it for each scene, and a
    /// name registered twice keeps the later entry.
    /// </summary>
    static readonly Dictionary<string, (GameObject button, Action click)> buttons = new();

    public static void Main()
    {
        // The splash scene is loaded before any input is read. Each input line then prints the
        // report of where the run stands after it, until input ends.
        Start("Splash");
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Play(line));
    }

    public static void Start(string scene)
    {
        // LoadScene only records the name. The frame stepped below ends with the engine's load,
        // which calls this callback to build the scene and runs Awake, so the new scene's Start
        // and first Update come with the next Play line.
        SceneManager.build = Build;
        // timeScale is static and outlives scenes, so it is reset here; otherwise a value left by
        // an earlier run would scale every deltaTime of the new one.
        Time.timeScale = 1;
        // No keys are held on the loading frame, so a key given in the first Play line counts as
        // newly pressed.
        Input.Hold();
        SceneManager.LoadScene(scene);
        Engine.Step(Frame);
    }

    // "click NAME" presses a button of the scene; any other line is the keys held and the seconds to run.
    public static string Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only a line of exactly two words starting with click is a click; "click" alone or with
        // more words falls to the key branch.
        if (words.Length == 2 && words[0] == "click")
        {
            // Keys are released for the click's frame, so a key held again on the next line
            // registers as newly pressed.
            Input.Hold();
            // A name unknown in this scene, or a button whose object or one of its parents is
            // inactive, does nothing, but the frame still runs.
            if (buttons.TryGetValue(words[1], out var b) && b.button.activeInHierarchy) b.click();
            Engine.Step(Frame);
        }
        else
        {
            // If the last word is not a number, or the line is empty, TryParse leaves seconds at
            // 0. Every word is then taken as a key and no frame runs, so "space" alone only
            // changes what is held.
            float.TryParse(words.LastOrDefault(), CultureInfo.InvariantCulture, out var seconds);
            // A zero or negative number is not cut off and is held as if it were a key name: "left
            // -1" holds left and "-1" and runs no frame.
            Input.Hold(seconds > 0 ? words[..^1] : words);
            // "left down 1.1" holds both keys for Math.Round(1.1 × 60) = 66 frames; "0.1" is 6
            // frames, and "0.004" rounds to none.
            for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
        }
        return Report();
    }

    /// <summary>
    /// Outside the Game scene the report is just the scene name. In it, the state is joined into
    /// one line, with the player's world position to one decimal and the seconds rounded to whole
    /// numbers.
    /// </summary>
    static string Report()
    {
        var scene = SceneManager.GetActiveScene().name;
        if (scene != "Game") return scene;
        var gm = GameManager.Instance;
        var p = gm.Player.transform.position;
        // Sound effects come before music, and a clip played more than once appears once. The
        // lists are emptied after reading, so each report names only the clips played since the
        // previous report or since the sources were built.
        var clips = gm.audios.played.Concat(gm.musics.played).Distinct().ToList();
        gm.audios.played.Clear();
        gm.musics.played.Clear();
        return string.Format(CultureInfo.InvariantCulture, "Game player ({0:0.0}, {1:0.0}) seconds {2:0} seeds {3} tutorial {4} win {5} gameover {6} clips {7}",
            p.x, p.y, gm.seconds, gm.seeds, gm.tutorial, gm.win, gm.gameover, string.Join(",", clips));
    }

    /// <summary>
    /// x and y are world coordinates: the parent is set first, and position then subtracts the
    /// parent's position. So a child made at (0, 5) under a ship at (0, 5) gets a local offset of
    /// (0, 0) and moves with the ship.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector2(x, y);
        // An inactive object also hides its children from the engine, which only finds objects
        // active in the whole hierarchy.
        g.SetActive(active);
        return g;
    }

    static SpriteRenderer Sprite(GameObject g, string layer = "Default")
    {
        var r = g.AddComponent<SpriteRenderer>();
        r.sprite = new Sprite();
        r.sortingLayerName = layer;
        return r;
    }

    /// <summary>
    /// Radii add up for overlap: the player's 0.5 and a garbage object's 0.4 touch when their
    /// centres are less than 0.9 apart.
    /// </summary>
    static void Collider(GameObject g, float radius) => g.AddComponent<Collider2D>().radius = radius;

    static GameObject Button(string name, GameObject parent, Action click)
    {
        var g = Make(name, parent);
        buttons[name] = (g, click);
        return g;
    }

    static void Build(string scene)
    {
        // Buttons of the scene being left are dropped first, so a click can only reach the scene
        // just built; an unknown scene name builds nothing and leaves no buttons.
        buttons.Clear();
        switch (scene)
        {
            case "Splash":
                var splash = Make("splash").AddComponent<splashscreen>();
                splash.image = splash.gameObject.AddComponent<Image>();
                Button("start", null, splash.OnClick);
                break;
            case "Select":
                Sprite(Make("ship")).gameObject.AddComponent<shipMenu>();
                Sprite(Make("planet", null, 0, -300)).gameObject.AddComponent<Planet>();
                break;
            case "Menu":
                var menu = Make("menu").AddComponent<MenuManager>();
                // The credits panel starts hidden, and the close button is its child, so "click
                // close" does nothing until the panel is shown.
                menu.credits = Make("credits panel", active: false);
                Button("play", null, () => menu.startScene("Select"));
                Button("credits", null, () => menu.paused(menu.credits));
                Button("close", menu.credits, () => menu.closed(menu.credits));
                var sky = Make("sky");
                Make("stars", sky);
                Make("planet", sky);
                Make("title", sky);
                // Built with RectTransform, so its transform is a RectTransform. The moon is sky's
                // fourth child, at index 3 after stars, planet and title; the menu test checks it
                // moving between indices 2 and 3.
                new GameObject("moon", typeof(RectTransform), typeof(moon)).transform.SetParent(sky.transform);
                var dialogue = Make("dialogue").AddComponent<WriteDialogue>();
                dialogue.TextDialogue = dialogue.gameObject.AddComponent<TextMeshProUGUI>();
                dialogue.TextDialogue.text = "Clean the planet and make it green again.";
                Button("speak", null, dialogue.Speak);
                Button("stop", null, dialogue.StopSpeak);
                break;
            case "Game":
                BuildGame();
                break;
        }
    }

    // Where things stand: the ship lands at (0, 3.3); garbage and dirt patches at these places; the enemy below right.
    static readonly Vector2[] garbageAt = { new(-4, 2), new(4, 2), new(0, -2) }, dirtAt = { new(-4, -2), new(4, -2), new(0, -5) };

    static void BuildGame()
    {
        var gm = Make("GameManager").AddComponent<GameManager>();
        gm.audios = Make("audios").AddComponent<AudioSource>();
        gm.musics = Make("musics").AddComponent<AudioSource>();
        // The game manager gets the clips in this array order, and each clip's name is what Report
        // prints when that clip plays.
        gm.clips = new[] { "death", "dying", "shot", "ready", "take", "plant", "ship", "music" }.Select(n => new AudioClip { name = n }).ToArray();
        var canvas = Make("canvas");
        gm.Fade = Make("fade", canvas);
        gm.Fade.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        gm.time = Make("time", canvas).AddComponent<TextMeshProUGUI>();
        gm.timerslider = Make("timer", canvas).AddComponent<Slider>();
        gm.containerTutorial = Make("tutorial", canvas, active: false);
        gm.arrows = new[] { "to garbage", "to ship", "to dirt" }.Select(n => Make("arrow " + n, canvas, active: false)).ToArray();
        var panel = Make("pause panel", canvas, active: false);
        gm.btn_pause = Button("pause", canvas, () => gm.paused(panel));
        // The menu button is a child of the hidden pause panel, so it only answers while that
        // panel is shown. The pause button sits on the canvas and answers at any time.
        Button("menu", panel, gm.GoMenu);
        // Objects under this inactive holder get no Awake, Start, Update or trigger messages and
        // serve only as originals. A copy made from one by Instantiate has no parent, so it is
        // active.
        var prefabs = Make("prefabs", active: false);

        // The player starts hidden at (0, 2), tagged "Player"; the tests expect it to be shown
        // once the ship has landed.
        gm.Player = Make("Player", null, 0, 2, "Player", false);
        var player = gm.Player.AddComponent<Player>();
        player.rb = gm.Player.AddComponent<Rigidbody2D>();
        gm.Player.AddComponent<Animator>();
        Sprite(gm.Player, "Objects");
        Collider(gm.Player, 0.5f);
        player.tree = Make("tree", prefabs);
        Sprite(player.tree, "Objects");
        var tree = player.tree.AddComponent<Tree>();
        tree.plants = Enumerable.Range(0, 5).Select(i => Make("plant" + i, player.tree)).ToArray();
        // The five plants start flattened to a tenth of their height. Being the tree's children,
        // they are copied along with the tree.
        foreach (var plant in tree.plants) plant.transform.localScale = new Vector3(1, 0.1f, 1);
        player.locals = new GameObject[3];
        player.colliders = new GameObject[3];
        // Index i pairs garbage i with dirt patch i and planted marker i; the marker sits on the
        // patch and starts hidden.
        for (int i = 0; i < 3; i++)
        {
            var garbage = Make("garbage" + (i + 1), null, garbageAt[i].x, garbageAt[i].y, "Tools");
            garbage.AddComponent<Tool>().garbage = new[] { new Sprite(), new Sprite(), new Sprite() };
            garbage.AddComponent<Animator>();
            Sprite(garbage, "Objects");
            Collider(garbage, 0.4f);
            player.colliders[i] = Make("dirty" + (i + 1), null, dirtAt[i].x, dirtAt[i].y, "Dirty");
            Sprite(player.colliders[i]);
            Collider(player.colliders[i], 0.6f);
            player.locals[i] = Make("planted" + (i + 1), null, dirtAt[i].x, dirtAt[i].y, active: false);
            Sprite(player.locals[i]);
        }

        // The ship starts at (0, 5), above where it lands, and has the largest circle, 1.5.
        var ship = Make("Ship", null, 0, 5).AddComponent<Ship>();
        gm.Ship = ship.gameObject;
        Sprite(gm.Ship, "Objects");
        Collider(gm.Ship, 1.5f);
        // All six parts are placed at the ship's own position, so each has a zero local offset and
        // follows the ship as it lands.
        var parts = new[] { "glow", "bar", "fire", "ready", "value", "working" }.Select(n => Make(n, gm.Ship, 0, 5)).ToArray();
        parts[3].SetActive(false);
        parts[5].SetActive(false);
        ship.glow = parts[0];
        Sprite(ship.glow);
        gm.bar = Sprite(parts[1]);
        gm.value = Sprite(parts[4]);
        gm.bar.enabled = gm.value.enabled = false;
        ship.value = parts[4];
        // The value sprite starts at zero width.
        ship.value.transform.localScale = new Vector3(0, 1, 1);
        ship.Oseed = Make("seed", prefabs);
        Sprite(ship.Oseed, "Objects");
        ship.player = gm.Player;

        // The enemy gets a sprite but no collider, so only its projectiles take part in overlap
        // tests.
        var enemy = Make("Enemy", null, 8, -6).AddComponent<Enemy>();
        gm.Enemy = ship.Enemy = enemy.gameObject;
        Sprite(gm.Enemy, "Objects");
        enemy.player = gm.Player;
        // The projectile original is tagged "Shoot" and has a Rigidbody2D, so its copies move by
        // their velocity. With its 0.2 circle it meets the player when their centres come within
        // 0.7.
        enemy.projetil = Make("projetil", prefabs, tag: "Shoot");
        enemy.projetil.AddComponent<Shoot>();
        enemy.projetil.AddComponent<Rigidbody2D>();
        Sprite(enemy.projetil);
        Collider(enemy.projetil, 0.2f);
        Sprite(Make("spark", enemy.projetil));
    }
}
