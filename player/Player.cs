// The start: builds each scene in code as its scene file would, loads scene 0, then plays typed
// commands, one a line, with one frame after each (see README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Registers the scenes in build order: 0 Splash, 1 Game, 2 Main Menu, 3 Game Over. A load by
    /// number and Application.LoadLevel(int) both index this list, so reordering these lines
    /// changes which scene each number opens. Being a static constructor, it runs before Main,
    /// Start or Command first touches Player.
    /// </summary>
    static Player()
    {
        Engine.scenes.Add(("Splash", () => Obj("Splash").AddComponent<SplashController>()));
        Engine.scenes.Add(("Game", Game));
        Engine.scenes.Add(("Main Menu", MainMenu));
        Engine.scenes.Add(("Game Over", GameOverScene));
    }

    public static void Main()
    {
        Start();
        // Reads until standard input ends. An exception from one command is printed, and the next
        // line is still played.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }

    public static void Start() => Command("load 0");

    public static void Command(string line)
    {
        // Only the first space splits off the command word. The rest is split into at most three
        // parts, so a click's argument keeps its spaces: "click Ads playads" gives args Ads and
        // playads, with no argument.
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        var args = rest.Split(' ', 3);
        switch (words[0])
        {
            case "click":
                // The argument goes through Value, so "5" arrives as int 5. Without a third word
                // null is passed, and SendMessage then calls the method with no arguments.
                Find(args[0]).SendMessage(args[1], args.Length > 2 ? Value(args[2]) : null);
                break;
            case "key":
                // An unknown key name makes Enum.Parse throw. The key counts as held only until
                // the frames at the end of this command.
                Input.held.Add(Enum.Parse<KeyCode>(rest));
                break;
            // For example, wait 1 at a deltaTime of 0.02 rounds to 50 frames: 49 in the loop plus
            // the one after the command. wait 0 plays only that last frame.
            case "wait":
                // The frame after each command is the last of them.
                for (int n = (int)MathF.Round(float.Parse(rest) / Time.deltaTime); n > 1; n--) Engine.Frame();
                break;
            case "pref":
                args = rest.Split(' ', 2);
                // With one word it prints the value: a non-empty string wins, otherwise the int,
                // which is 0 when unset. With two words, a value that parses as an int is stored
                // as an int, otherwise as a string, so "pref 3 3 2" stores the string "3 2" under
                // key 3.
                if (args.Length == 1) Console.WriteLine(rest + " = " + (PlayerPrefs.GetString(rest) is var s && s != "" ? s : PlayerPrefs.GetInt(rest)));
                else if (Value(args[1]) is int i) PlayerPrefs.SetInt(args[0], i);
                else PlayerPrefs.SetString(args[0], args[1]);
                break;
            case "load":
                // A number is taken as a build index; anything else is a scene name looked up in
                // the build list.
                if (int.TryParse(rest, out int index)) Application.LoadLevel(index);
                else Application.LoadLevel(rest);
                break;
            case "show":
                Show(Find(rest).transform, "");
                break;
            default:
                Console.WriteLine("Commands: click OBJECT METHOD [ARG], key KEY, wait SECONDS, pref KEY [VALUE], load SCENE, show OBJECT");
                break;
        }
        // A scene just loaded plays its first frame too, so its Start has run when the next command comes.
        if (Engine.Frame()) Engine.Frame();
        // Keys are cleared only after the frames. A key command is therefore seen by Update in one
        // frame, or in two when that frame loaded a scene.
        Input.held.Clear();
    }

    /// <summary>
    /// Returns the first object, by creation order, with exactly that name. When there is none it
    /// throws, and Main prints the message.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);

    /// <summary>
    /// Returns "12" as int 12; any word that isn't an int, such as "abc" or "3 2", stays a string.
    /// </summary>
    static object Value(string word) => int.TryParse(word, out int i) ? i : word;

    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        string text = g.GetComponent<Text>() is Text x ? ", text \"" + x.text + "\"" : "";
        string alpha = g.GetComponent<Image>() is Image image ? ", alpha " + image.color.a : "";
        Console.WriteLine($"{indent}{g.name}: {(g.activeSelf ? "active" : "inactive")}{text}{alpha}, position {t.position}, rotation {t.eulerAngles}");
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    /// <summary>
    /// Every new object joins Engine.objects when it is constructed. One built with active false is
    /// skipped by the enable pass that follows a scene build, so its Awake waits until something
    /// activates it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    // Each scene that uses them holds one object with the three managers.
    static void Managers()
    {
        var m = Obj("Managers");
        m.AddComponent<SharePreference>();
        m.AddComponent<MyAdManager>();
        m.AddComponent<Purchaser>();
    }

    // Scene 1: the follow camera over a row of bikes, and the interstitial counter.
    static void Game()
    {
        var follow = Obj("MainCamera").AddComponent<SmoothFollowCSharp>();
        follow.transform.position = new Vector3(0, 10, -20);
        follow.targetloader = Obj("TargetLoader").transform;
        follow.vehicles = Enumerable.Range(1, 7).Select(i => Obj("Bike" + i)).ToArray();
        // Seven bikes stand 5 apart along x, with Bike1 at the origin, and each is turned 90
        // degrees about y.
        for (int i = 0; i < follow.vehicles.Length; i++)
        {
            follow.vehicles[i].transform.position = new Vector3(5 * i, 0, 0);
            follow.vehicles[i].transform.eulerAngles = new Vector3(0, 90, 0);
        }
        var ads = Obj("Ads");
        // With 3 here, the interstitial test expects an ad on every third call.
        ads.AddComponent<AdsInter>().AdsToShow = 3;
        ads.AddComponent<AdsUnity>();
        Managers();
    }

    // Scene 2: the level picker, its popups, the vehicle panel and the shop's GameData.
    static void MainMenu()
    {
        var camera = Obj("MainCamera");
        var picker = camera.AddComponent<LevelSelection>();
        picker.levelSelectionPanel = Obj("LevelPanel");
        // Builds twenty buttons, Level1 to Level20. Each has Lock as child 0 and Stars as child 1,
        // holding three stars built inactive. The tests reach these by child index, so the order
        // of these lines matters.
        picker.levelButton = Enumerable.Range(1, 20).Select(i =>
        {
            var button = Obj("Level" + i, picker.levelSelectionPanel);
            button.AddComponent<LevelSelectionButton>().maincamera = camera;
            Obj("Lock", button).AddComponent<Image>();
            var stars = Obj("Stars", button);
            for (int k = 1; k <= 3; k++) Obj("Star" + k, stars, false);
            return button.AddComponent<Button>();
        }).ToArray();
        // The popups are inactive roots, so they are not enabled with the scene. Loading also
        // exists in Game Over; the name stays unique because a load clears the old objects.
        picker.loading = Obj("Loading", null, false);
        picker.lockDialog = Obj("LockDialog", null, false);
        picker.shoppopup = Obj("Shop", null, false);
        picker.NoVideoAvailable_PopUp = Obj("NoVideo", null, false);
        picker.vehicleSelectionPanel = Obj("VehiclePanel", null, false);
        picker.VehicleList = Enumerable.Range(1, 7).Select(i => Obj("Vehicle" + i, picker.vehicleSelectionPanel, false)).ToArray();
        picker.levelSelectionScript = Obj("LevelSelectionScript");
        picker.vehicleSelectionScript = Obj("VehicleSelectionScript", null, false);
        Obj("GameData").AddComponent<GameData>();
        Managers();
    }

    // Scene 3: the results screen with a panel for each outcome.
    static void GameOverScene()
    {
        var results = Obj("GameOver").AddComponent<GameOver>();
        // The clips carry only a name, which AudioSource.Play prints.
        results.levelCompleteClip = new AudioClip { name = "levelComplete" };
        results.gameOverClip = new AudioClip { name = "gameOver" };
        // Each outcome panel is built inactive, with its labels as children.
        results.levelComplete = Obj("LevelComplete", null, false);
        results.timeTxt = Label("Time", results.levelComplete);
        results.earningTxt = Label("Earning", results.levelComplete);
        results.NextButton = Obj("Next", results.levelComplete, false);
        results.timeUp = Obj("TimeUp", null, false);
        results.timeuptimetext = Label("TimeUpTime", results.timeUp);
        results.timeupearningtext = Label("TimeUpEarning", results.timeUp);
        results.crash = Obj("Crash", null, false);
        results.crashtimetext = Label("CrashTime", results.crash);
        results.crashearningtext = Label("CrashEarning", results.crash);
        results.SkipLevelDialog = Obj("SkipLevel", null, false);
        results.SkipLevelText = Label("SkipLevelText", results.SkipLevelDialog);
        results.rateusnew = Obj("RateUs", null, false);
        results.loading = Obj("Loading", null, false);
        Managers();
    }
}
