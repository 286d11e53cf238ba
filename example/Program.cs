// The host: it does the Unity player's part for decodex (builds the scenes, passes typed input, shows the screen), no more.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene's objects by hand, advances the game in fixed steps and turns what is active
/// into a text screen, so each typed command becomes some frames followed by one printed screen.
/// </summary>
public static class Game
{
    /// <summary>
    /// Each frame advances game time by 1/50 = 0.02 s, so one second of game time is 50 frames;
    /// "wait 1.5" runs 75 of them.
    /// </summary>
    public const int FramesPerSecond = 50;

    public static void Main()
    {
        Start();
        Console.WriteLine(Show());
        string line;
        // Reading stops at end of input or at a line that trims to "quit"; blank lines are skipped
        // without printing a screen.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() != "") Console.WriteLine(Command(line));
        }
    }

    /// <summary>Registers the scenes in build order and opens scene 0.</summary>
    public static void Start()
    {
        // Clearing first lets Start run again without keeping the previous run's objects, routines
        // and keys, or appending every scene to the list a second time.
        Engine.End();
        // Registration order is the build index that Load records: credits 0, mazelevel 1,
        // IntroScene 2, narrative 3.
        Engine.Register("credits", Credits);
        Engine.Register("mazelevel", Mazelevel);
        Engine.Register("IntroScene", Intro);
        Engine.Register("narrative", Narrative);
        // Called outside a frame, so the credits scene is built at once; the single frame after it
        // runs the first Start and Update calls before the opening screen.
        SceneManager.LoadScene("credits");
        Frames(1);
    }

    /// <summary>Carries out one typed command and gives the screen after it.</summary>
    public static string Command(string line)
    {
        // Empty entries are dropped, so "key  up  3" still gives the three words key, up and 3.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int number = 0;
        var gears = Gears();
        if (words.Length > 1 && words[0] == "click")
        {
            // Only objects active in the hierarchy are searched, in creation order, so a button
            // under a hidden panel cannot be clicked, and with several buttons named "next" the
            // first active one wins.
            var button = Engine.Objects.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == words[1]);
            if (button == null) return "No active button " + words[1];
            button.onClick.Invoke();
            // One frame lets any Update, coroutine step or scene load started by the click happen
            // before the screen is drawn.
            Frames(1);
        }
        else if (words.Length == 2 && words[0] == "gear" && int.TryParse(words[1], out number) && number >= 1 && number <= gears.Length)
        {
            gears[number - 1].OnClick();
            Frames(FramesPerSecond);
        }
        else if (words.Length > 1 && words[0] == "key" && (words.Length == 2 || int.TryParse(words[2], out number) && number > 0))
        {
            // The key stays held for the given frames (one if none is given). Release moves it
            // into the released set, and the next frame swaps that set into up, so the extra frame
            // is what lets the code see the key go up.
            Engine.Hold(words[1]);
            Frames(words.Length == 2 ? 1 : number);
            Engine.Release(words[1]);
            Frames(1);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Frames((int)Math.Round(seconds * FramesPerSecond));
        }
        else return "Commands: click NAME, gear N, key NAME [FRAMES], wait SECONDS, quit";
        return Show();
    }

    /// <summary>
    /// Always uses the fixed step, whatever time the real machine takes.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(1f / FramesPerSecond);
    }

    /// <summary>
    /// Active TileClick components in creation order; entry i is what the screen and the gear
    /// command call gear i + 1.
    /// </summary>
    static TileClick[] Gears() => Engine.Objects.Select(g => g.GetComponent<TileClick>()).Where(t => t != null).ToArray();

    /// <summary>The screen: scene, texts, buttons, gears, the minefield map and the sounds since the last screen.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
        foreach (var g in Engine.Objects)
        {
            var text = g.GetComponent<Text>();
            // Each active object with non-empty Text is printed as "name: text", except the
            // letters whose parent holds a TileClick, because those appear on the gear lines
            // instead.
            if (text != null && text.text != "" && g.transform.parent?.GetComponent<TileClick>() == null) screen.AppendLine(g.name + ": " + text.text);
        }
        // Gear buttons are left out of this list. Names are not unique, so "next" shows once for
        // every active next button.
        var buttons = Engine.Objects.Where(g => g.GetComponent<Button>() != null && g.GetComponent<TileClick>() == null).Select(g => g.name);
        screen.AppendLine("buttons: " + string.Join(" ", buttons));
        var gears = Gears();
        for (int i = 0; i < gears.Length; i++)
        {
            // The gear object has no Text of its own, so this gives the four letter labels made
            // under it, in order. The line reads, for example, "gear 1: [ab] [cd] 45", ending with
            // the z angle rounded to whole degrees.
            var letters = gears[i].GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
            screen.AppendLine($"gear {i + 1}: [{letters[0]}{letters[1]}] [{letters[2]}{letters[3]}] {gears[i].transform.localEulerAngles.z:0}");
        }
        if (SceneManager.GetActiveScene().name == "mazelevel")
        {
            // Ten rows of 18 columns, all '.' to begin with.
            var map = Enumerable.Range(0, 10).Select(_ => Enumerable.Repeat('.', 18).ToArray()).ToArray();
            // OrderBy is stable and puts false before true, so the player is drawn last and shows
            // as P even on a cell shared with a mine or a point.
            foreach (var g in Engine.Objects.OrderBy(g => g.tag == "Player"))
            {
                // A mine whose Renderer is disabled maps to a space, as does any other object, and
                // spaces are never drawn.
                char c = g.tag == "Player" ? 'P' : g.tag == "startpoint" ? 'S' : g.tag == "finishpoint" ? 'F' :
                    g.tag == "mines" && g.GetComponent<Renderer>().enabled ? '*' : ' ';
                // Worked through the scene's positions: the player at (-5.2, -4.1) lands in column
                // 1, row 0; the startpoint at x -6.0 lands in column 0; the finishpoint at (6.8,
                // 4.0) lands in column 16, row 9. Cells off the 18 by 10 grid are dropped.
                int x = (int)Math.Round((g.transform.position.x + 5.2f) / 0.8f) + 1, y = (int)Math.Round((g.transform.position.y + 4.1f) / 0.9f);
                if (c != ' ' && x >= 0 && x < 18 && y >= 0 && y < 10) map[y][x] = c;
            }
            // Rows are printed from the top down, so row 9, which holds the higher y values, comes
            // first.
            foreach (var row in map.Reverse()) screen.AppendLine(new string(row));
        }
        if (Engine.sounds.Count > 0) screen.AppendLine("sounds: " + string.Join(" ", Engine.sounds));
        // Each screen lists only the sounds played since the last Show.
        Engine.sounds.Clear();
        return screen.ToString().TrimEnd();
    }

    /// <summary>
    /// The tag is set before parenting and the active flag is set last; a null parent leaves the
    /// object at the root, at position (x, y, 0).
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// The text sits on a child named after the speaker, so the screen prints lines such as
    /// "narrator: ..."; making the panel inactive also hides that text from the screen.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, string speaker, out Text text, bool active = true)
    {
        var panel = Make(name, parent, active);
        text = Label(speaker, panel);
        return panel;
    }

    static Button Press(string name, GameObject parent, Action click)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    static AudioSource Sound(GameObject g, string clip)
    {
        var source = g.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A square of the given side. Two 0.5 boxes meet when their centres are less than 0.5 apart on
    /// both axes, so the player spawned 0.8 from the startpoint does not touch it at first.
    /// </summary>
    static Collider2D Box(GameObject g, float size, bool trigger = false)
    {
        var box = g.AddComponent<Collider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return box;
    }

    static void Credits()
    {
        Make("LocalizationManager").AddComponent<LocalizationManager>();
        Make("GameControl").AddComponent<GameControl>();
        var music = Make("soundobject");
        music.AddComponent<soundobject>();
        Sound(music, "music");
        var credits = Make("credits").AddComponent<CreditsScript>();
        credits.authors = Label("authors", credits.gameObject);
        credits.blurb = Label("blurb", credits.gameObject);
    }

    static void Intro()
    {
        var menu = Make("firstmenumanager").AddComponent<firstmenumanager>();
        var play = Press("play", null, menu.letsplay);
        menu.playtext = Label("playtext", play.gameObject);
        // These reach the static LocalizationManager.locman, which is not set up in this scene.
        Press("english", null, () => LocalizationManager.locman.switchenglish());
        Press("turkish", null, () => LocalizationManager.locman.switchturkish());
        Press("spanish", null, () => LocalizationManager.locman.switchspanish());
    }

    static void Narrative()
    {
        var story = Make("NarrativeManager").AddComponent<NarrativeManager>();
        Sound(story.gameObject, "thunder");
        story.messagepanel = Panel("messagepanel", null, "narrator", out story.messagetext, false);
        story.piratesspeechpanel = Panel("piratesspeechpanel", null, "pirate", out story.piratesspeechtext, false);
        story.oldmanspeechpanel = Panel("oldmanspeechpanel", null, "old man", out story.oldmanspeechtext, false);
        story.parrtorspeechpanel = Panel("parrotspeechpanel", null, "parrot", out story.parrotspeechtext, false);
        story.oldman = Make("oldman", null, false);
        // Story keys "intro1" through "intro22", 22 in all.
        story.narrativelist = Enumerable.Range(1, 22).Select(i => "intro" + i).ToList();
        Press("next", null, story.speaker);
    }

    static void Mazelevel()
    {
        var start = Make("startpoint", null, true, "startpoint", -6.0f, -4.1f);
        Box(start, 0.5f, true);
        var finish = Make("finishpoint", null, true, "finishpoint", 6.8f, 4.0f);
        Box(finish, 0.5f, true);

        // Overlaps are looked for only from colliders whose object has a Rigidbody2D, and the
        // player is the only object here with one. Touching the trigger boxes at the start and
        // finish therefore gives OnTriggerEnter2D, while touching a mine gives OnCollisionEnter2D.
        var pirate = Make("player", null, true, "Player", -5.2f, -4.1f);
        var control = pirate.AddComponent<player>();
        pirate.AddComponent<Animator>();
        pirate.AddComponent<Rigidbody2D>();
        Box(pirate, 0.5f);
        Sound(pirate, "blast");
        control.playerSpeed = 4;
        control.firstspawn = Make("firstspawn", null, true, "Untagged", -5.2f, -4.1f);
        control.lastspawn = Make("lastspawn", null, true, "Untagged", 6.0f, 4.0f);
        control.startpoint = start;
        control.finishpoint = finish;

        var mine = Make("mine", null, true, "mines");
        mine.AddComponent<Renderer>();
        Box(mine, 0.5f);
        // The mine is only a template: taken out of the scene, it is neither drawn nor tested for
        // overlaps until copies are made from it.
        Engine.Prefab(mine);
        Make("MineLayer").AddComponent<MineLayer>().mine = mine;

        var menus = Make("menus", null, true, "menus").AddComponent<MenuScript>();
        menus.gameObject.AddComponent<AudioSource>();
        menus.gameoverscreen = Make("gameoverscreen");
        menus.scoretext = Label("score", menus.gameoverscreen);
        Press("reset", menus.gameoverscreen, menus.resetfunc);
        Press("tryagain", menus.gameoverscreen, () => GameControl.control.tryagain());

        menus.firstpanel = Make("firstpanel");
        menus.fmessagepanel = Panel("fmessagepanel", menus.firstpanel, "narrator", out menus.fmessagetext);
        menus.fpiratesspeechpanel = Panel("fpiratesspeechpanel", menus.firstpanel, "pirate", out menus.fpiratesspeechtext);
        menus.fparrotssspeechpanel = Panel("fparrotsspeechpanel", menus.firstpanel, "parrot", out menus.fparrotsspeechtext);
        // This next button is made before the castle panel's, so "click next" reaches it whenever
        // the first panel is active.
        Press("next", menus.firstpanel, menus.firstspeech);

        menus.castlepanel = Make("castlepanel");
        menus.messagepanel = Panel("messagepanel", menus.castlepanel, "narrator", out menus.messagetext);
        menus.piratesspeechpanel = Panel("piratesspeechpanel", menus.castlepanel, "pirate", out menus.piratesspeechtext);
        menus.kingsspeechpanel = Panel("kingsspeechpanel", menus.castlepanel, "king", out menus.kingsspeechtext);
        Press("next", menus.castlepanel, menus.speaker);
        // The castle objects start hidden, and deathking stays hidden even once castlestuff is
        // shown, until it is activated itself.
        menus.castlestuff = Make("castlestuff", null, false);
        menus.king = Make("king", menus.castlestuff);
        menus.deathking = Make("deathking", menus.castlestuff, false);

        menus.wordpuzzlepanel = Make("wordpuzzlepanel", null, false);
        var canvas = Make("canvas", menus.wordpuzzlepanel).AddComponent<Canvas>();
        menus.wordpuzzlebackground = Make("wordpuzzlebackground");
        menus.wordpuzzlenext = Press("wordpuzzlenext", menus.wordpuzzlebackground, menus.puzzledone).gameObject;
        menus.wordpuzzlenext.SetActive(false);

        menus.lastpanel = Make("lastpanel");
        menus.lasttext = Label("ending", menus.lastpanel);
        menus.lastcastle = Make("lastcastle", null, false);
        menus.seaclip = Make("seaclip");
        menus.turkishparrot = Clip("turkishparrot");
        menus.englishparrot = Clip("englishparrot");
        menus.powerloss = Clip("powerloss");
        // Six speech keys, with the entry at index 3 an empty string.
        menus.speechs = new System.Collections.Generic.List<string> { "castle1", "castle2", "castle3", "", "castle4", "castle5" };
        menus.midpointspeech = 3;
        menus.lastspeech = 7;

        var gears = Make("wordsetter", null, true, "wordsetter").AddComponent<GenerateGears>();
        var gear = Make("gear");
        gear.AddComponent<Button>();
        gear.AddComponent<TileClick>();
        Sound(gear, "gearclick");
        for (int i = 0; i < 4; i++) Label("letter", gear);
        // The gear is at the root, so its local z angle is 45, and the gear lines show 45 for
        // copies that keep this rotation.
        gear.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
        // The gear template leaves the scene, so only copies made from it count as gears on the
        // screen.
        Engine.Prefab(gear);
        gears.prefab = gear.GetComponent<Button>();
        gears.canvas = canvas;
        gears.validText = Label("validtext", menus.wordpuzzlebackground);
        Press("check", menus.wordpuzzlebackground, gears.validButton);
        gears.messages = new System.Collections.Generic.List<string> { "puzzle1" };
    }
}
