// Does Unity's part for the game: lays out the level whenever a scene loads (no scene files
// exist, so every scene gets this layout) and runs its frames from commands, one a line.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    /// <summary>
    /// Simulated seconds per frame; "wait" turns seconds into frames with it, so wait 0.9 gives 0.9
    /// × 60 = 54 frames.
    /// </summary>
    const float Frame = 1f / 60;
    /// <summary>
    /// Set by Application.quitting; Main checks it before each read, so no line is read after a
    /// quit.
    /// </summary>
    static bool quit;

    /// <summary>
    /// Runs before the first use of Example, so Layout is subscribed before Start loads any scene.
    /// </summary>
    static Example()
    {
        Screen.width = 1800;
        Screen.height = 1310;
        SceneManager.sceneLoaded += Layout;
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
    }

    // Loads Level 1, as Unity plays a scene.
    public static void Start() => SceneManager.LoadScene("Level 1");

    /// <summary>
    /// Ignores which scene loaded and wires every script through Set, so each object must exist
    /// before a field points to it. Field names must match the scripts' own fields; any other name
    /// gives a null FieldInfo, and SetValue on it throws.
    /// </summary>
    static void Layout(Scene scene)
    {
        // Add puts an AudioSource on first, so it is already there when AddComponent runs the
        // script's Awake.
        var level = Add<Level>(new GameObject("Level"));
        var lives = new GameObject("Lives").AddComponent<TextMeshProUGUI>();
        var victoryObject = new GameObject("Victory");
        // The text component goes on before Victory, so it is there when Victory's Awake runs;
        // State reads this text.
        victoryObject.AddComponent<TextMeshProUGUI>();
        Set(level, "livesText", lives, "victoryText", victoryObject.AddComponent<Victory>(),
            "winSound", Clip("win"), "loseSound", Clip("lose"));

        var paddle = Make("Paddle", 9, 0.16f).AddComponent<GroundPaddle>();
        Make("Side Paddle", 0.5f, 5).AddComponent<SidePaddle>();

        var orange = Thrown<Gift>("Orange");
        var coin = Thrown<Coin>("Coin");
        Set(orange, "paddle", paddle, "coin", coin, "giftSounds", new[] { Clip("orange bounce 1"), Clip("orange bounce 2") });
        Set(coin, "paddle", paddle, "Orange", orange, "coinSounds", new[] { Clip("coin bounce 1"), Clip("coin bounce 2") });

        Set(Man<PoorMan>("Poor Man 1"), "orangeGift", orange, "level", level);
        Set(Man<PoorMan>("Poor Man 2"), "orangeGift", orange, "level", level);
        Set(Man<RichMan>("Rich Man"), "thecoin", coin, "level", level);

        var lose = Make("Lose Collider");
        // A trigger, so Hit sends it OnTriggerEnter2D with the item's collider instead of
        // collisions.
        lose.GetComponent<Collider2D>().isTrigger = true;
        Set(lose.AddComponent<LoseCollider>(), "gift", orange, "coin", coin, "level", level);

        var block = Make("Breakable Block");
        block.tag = "Breakable";
        block.AddComponent<Block>();
        Make("Solid Block").AddComponent<Block>();
    }

    static GameObject Make(string name, float x = 0, float y = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector2(x, y);
        gameObject.AddComponent<Collider2D>();
        return gameObject;
    }

    static T Add<T>(GameObject gameObject) where T : Component, new()
    {
        gameObject.AddComponent<AudioSource>();
        return gameObject.AddComponent<T>();
    }

    static T Thrown<T>(string name) where T : Component, new()
    {
        var gameObject = Make(name);
        gameObject.AddComponent<Rigidbody2D>();
        // Rigidbody2D and SpriteRenderer come before Add attaches the script, so they are there
        // when its Awake runs.
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "blank" };
        return Add<T>(gameObject);
    }

    /// <summary>
    /// Gives each man two inactive children, Happy at index 0 and Huh at index 1, which State reads
    /// by index; their suffixed names keep Find from matching a face for a man.
    /// </summary>
    static T Man<T>(string name) where T : Component, new()
    {
        var man = Make(name);
        man.GetComponent<Collider2D>().isTrigger = true;
        foreach (var child in new[] { "Happy", "Huh" })
        {
            var face = new GameObject(name + " " + child);
            face.transform.SetParent(man.transform);
            face.SetActive(false);
        }
        man.transform.GetChild(0).gameObject.AddComponent<Happy>();
        var script = Add<T>(man);
        Set(script, "victorySound", Clip("victory"), "huhSound", Clip("huh"));
        return script;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    // Sets [SerializeField] fields by name, as a scene does: name, value, name, value...
    static void Set(object target, params object[] fields)
    {
        // Arguments go in name/value pairs; an odd count reads past the end and throws.
        for (int i = 0; i < fields.Length; i += 2)
            Field(target, (string)fields[i]).SetValue(target, fields[i + 1]);
    }

    /// <summary>
    /// Searches instance fields, public or not, of the target's runtime type; an unknown name gives
    /// null.
    /// </summary>
    static FieldInfo Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

    // Runs one command and gives the state after it.
    public static string Command(string line)
    {
        // Splits off only the command word: "hit Poor Man 1" gives ["hit", "Poor Man 1"], and a
        // bare "click" gives one word.
        var words = line.Trim().Split(' ', 2);
        var level = GameObject.Find("Level").GetComponent<Level>();
        int frames = 1;
        Action touch = null;
        switch (words[0])
        {
            case "mouse":
                var xy = words[1].Split(' ').Select(float.Parse).ToArray();
                Input.mousePosition = new Vector2(xy[0], xy[1]);
                break;
            // Only marks the press; the next frame's Input.NextFrame turns it into a button-down
            // for that frame alone.
            case "click": Input.PressMouseButton(); break;
            // wait 0.1 gives 6 frames; a wait under half a frame rounds to 0 and just reports the
            // state.
            case "wait": frames = (int)Math.Round(float.Parse(words[1]) / Frame); break;
            case "hit":
                var target = GameObject.Find(words.Last());
                // A missing or inactive name, or an object without a collider, is reported with no
                // frame run.
                if (target?.GetComponent<Collider2D>() == null) return "nothing to hit named " + words.Last();
                touch = () => Hit(target);
                break;
            case "menu": touch = level.Menu; break;
            case "next": touch = level.LoadNextScene; break;
            case "quit": touch = level.Quit; break;
            default: return "unknown command " + words[0];
        }
        for (; frames > 0; frames--) Engine.RunFrame(Frame, touch);
        return State();
    }

    /// <summary>
    /// The item is the orange while it is active, else the coin. A disabled collider takes no hit;
    /// a trigger gets OnTriggerEnter2D, and a solid target and the item each get
    /// OnCollisionEnter2D.
    /// </summary>
    static void Hit(GameObject target)
    {
        var item = GameObject.Find("Orange") ?? GameObject.Find("Coin");
        var collider = target.GetComponent<Collider2D>();
        if (!collider.enabled) return;
        if (collider.isTrigger) target.SendMessage("OnTriggerEnter2D", item.GetComponent<Collider2D>());
        else foreach (var side in new[] { target, item }) side.SendMessage("OnCollisionEnter2D", new Collision2D());
    }

    public static string State()
    {
        string[] men = { "Poor Man 1", "Poor Man 2", "Rich Man" };
        // Lists the men whose child at this index is active: 0 for Happy, 1 for Huh.
        string Child(int index) =>
            string.Join(", ", men.Where(m => GameObject.Find(m).transform.GetChild(index).gameObject.activeSelf));
        return string.Join(" | ",
            SceneManager.GetActiveScene().name,
            GameObject.Find("Lives").GetComponent<TextMeshProUGUI>().text,
            Cursor.visible ? "cursor shows" : "cursor hidden",
            $"paddle x {GameObject.Find("Paddle").transform.position.x:0.00}",
            $"side paddle y {GameObject.Find("Side Paddle").transform.position.y:0.00}",
            Item("Orange"), Item("Coin"),
            "happy: " + Child(0), "huh: " + Child(1),
            "victory: " + GameObject.Find("Victory").GetComponent<TextMeshProUGUI>().text,
            "sound: " + AudioSource.lastPlayed?.name);
    }

    /// <summary>
    /// Reads newGift from the object's only script: true reports velocity, false position, as in
    /// "Coin held at (5.00, 0.58)"; an inactive item reads as hidden.
    /// </summary>
    static string Item(string name)
    {
        var item = GameObject.Find(name);
        if (item == null) return name + " hidden";
        var script = item.GetComponents<MonoBehaviour>().Single();
        bool thrown = (bool)Field(script, "newGift").GetValue(script);
        var v = thrown ? item.GetComponent<Rigidbody2D>().velocity : item.transform.position;
        return $"{name} {(thrown ? "thrown, velocity" : "held at")} ({v.x:0.00}, {v.y:0.00})";
    }
}
