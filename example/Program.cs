// The host's part, as Unity's editor and player would do it: builds the Title and InGame scenes in code
// on the UnityEngine stand-in (missing art is a blank object), reads mouse input from standard input,
// runs frames of 0.02 s and prints one status line for each input line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static GameMnrg.AnimalType;
using Obj = GameMnrg.ObjType;

public static class Game
{
    /// <summary>
    /// Length of one engine frame in seconds; Wait turns a duration into a whole number of these,
    /// so 1 s runs 50 frames and 0.01 s rounds to 0 and runs none.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Register()
    {
        // Makes the "0.00" time format in Status print with a dot whatever the machine's locale;
        // the number parsing in Main names the invariant culture itself.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A portrait screen; the camera maps pixel (540, 960), the screen centre, onto its own x
        // and z, so click coordinates depend on these two values.
        Screen.width = 1080;
        Screen.height = 1920;
        // Pairs each scene name with the method that builds its objects in code; it must run
        // before the first LoadScene.
        SceneManager.Register("Title", BuildTitle);
        SceneManager.Register("InGame", BuildInGame);
    }

    // Input as a player gives it: the left button held at a screen pixel, or let go.
    public static void Wait(float seconds)
    {
        // The count is rounded once and never goes below zero, so a zero or negative duration runs
        // no frame.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
    }

    public static void Hold(float x, float y, float seconds)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseHeld = true;
        Wait(seconds);
        // The release is set after the last frame, so no frame sees the button up until the next
        // command runs frames.
        Input.mouseHeld = false;
    }

    /// <summary>
    /// A click holds the button for exactly one frame; that frame is also the one where
    /// GetMouseButtonDown can report a press.
    /// </summary>
    public static void Click(float x, float y) => Hold(x, y, FrameTime);

    static void Main()
    {
        Register();
        SceneManager.LoadScene("Title");
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Text after '#' is a comment; empty and comment-only lines are skipped and print no
            // status.
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                // Every word after the command must parse as a number: "click 540 960" gives {540,
                // 960}. Extra numbers are ignored, and too few make n[1] or n[2] throw
                // IndexOutOfRangeException.
                float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                if (words[0] == "click") Click(n[0], n[1]);
                else if (words[0] == "hold") Hold(n[0], n[1], n[2]);
                else if (words[0] == "wait") Wait(n[0]);
                else throw new FormatException();
                // A status line is printed only after a command that ran.
                Console.WriteLine(Status());
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // A bad number, a missing number or an unknown command echoes the line with the
                // usage; any other exception is not caught here and ends the program.
                Console.WriteLine("? " + line + "  (click X Y | hold X Y SECONDS | wait SECONDS)");
            }
        }
    }

    // What a player would see: texts, the chosen card's white edge, the lamps still lit, what is on the field, and what sounded.
    static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        string line = $"{scene} t={Time.time:0.00}";
        if (scene == "InGame")
        {
            // The GameMnrg is looked up again on every status, because each scene load builds new
            // objects.
            GameMnrg game = GameObject.Find("InputControler").GetComponent<GameMnrg>();
            // The chosen card is the first whose WhiteEdge child is active; with none, chosen
            // prints empty.
            Card chosen = UnityEngine.Object.FindObjectsOfType<Card>().FirstOrDefault(c => c.WhiteEdge.activeSelf);
            line += $" stage={Text("NowStageIDText")} meter={Text("CountNum/Text")} move={Text("LRButtonCard_3/Text")}"
                + $" chosen={chosen?._AnimalType} lives={Lit(game, game.rend_MyLife)}:{Lit(game, game.rend_EnemyLife)}"
                + $" allies={Tagged("Player")} enemies={Tagged("Enemy")} objects={UnityEngine.Object.FindObjectsOfType<ObjectDestroy>().Length}"
                + (game._Text[0].activeSelf ? " WIN" : "") + (game._Text[1].activeSelf ? " LOSE" : "") + (game.Finish.activeSelf ? " FINISH" : "");
        }
        // The played list is static and shared by all AudioSources; clearing it after each read
        // means every status shows only the sounds since the previous one, in the Title scene too.
        line += " played=" + string.Join(",", AudioSource.played);
        AudioSource.played.Clear();
        return line;
    }

    static string Text(string path) => GameObject.Find(path).GetComponent<TextMesh>().text;
    /// <summary>
    /// A lamp counts as lit unless its material is the third one (LostLamp), so three lamps with
    /// one switched to LostLamp give 2.
    /// </summary>
    static int Lit(GameMnrg game, Renderer[] lamps) => lamps.Count(r => r.sharedMaterial != game.mat_Life[2]);
    /// <summary>
    /// Counts colliders by tag: the Body child of each ally or enemy carries Player or Enemy, so
    /// these counts are bodies on the field, templates included if they are live.
    /// </summary>
    static int Tagged(string tag) => UnityEngine.Object.FindObjectsOfType<Collider>().Count(c => c.CompareTag(tag));

    /// <summary>
    /// The parent is set before the position, so x, y, z are relative to the parent; a null parent
    /// leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Returns the same object so that it can be switched off inside an initializer.
    /// </summary>
    static GameObject Off(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The box is centred on the object's position; the ray from a click hits the box whose top is
    /// nearest the camera.
    /// </summary>
    static GameObject Box(GameObject g, float x, float y, float z)
    {
        g.AddComponent<Collider>().size = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// The camera stands at y 20 over x 0, z 5 and is tagged MainCamera so that Camera.main finds
    /// it; rays from it go straight down.
    /// </summary>
    static GameObject BuildCamera() => Make("Main Camera", null, 0, 20, 5, "MainCamera").AddComponent<Camera>().gameObject;

    static Sound BuildSound()
    {
        GameObject g = Make("Sound", null, 0, 0, 0);
        Sound s = g.AddComponent<Sound>();
        s.BGM = g.AddComponent<AudioSource>();
        s.Elephant = g.AddComponent<AudioSource>();
        s.StartAndEnd = g.AddComponent<AudioSource>();
        s.SetObject = g.AddComponent<AudioSource>();
        s.Hole = g.AddComponent<AudioSource>();
        s.GoalSound = g.AddComponent<AudioSource>();
        s.ac_Elephant = Clips("Elephant", 3);
        s.ac_StartAndEnd = Clips("StartAndEnd", 4);
        s.ac_BGM = Clip("BGM");
        s.ac_SetObj = Clip("SetObj");
        s.ac_Hole = Clip("Hole");
        s.ac_GoalSound = Clip("GoalSound");
        return s;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Names carry an index: Clips("Elephant", 3) gives Elephant0, Elephant1, Elephant2.
    /// </summary>
    static AudioClip[] Clips(string name, int count) => Enumerable.Range(0, count).Select(i => Clip(name + i)).ToArray();

    static void BuildTitle()
    {
        BuildCamera();
        Title title = Make("Title", null, 0, 0, 0).AddComponent<Title>();
        title._Sound = BuildSound();
        title.InGame = "InGame";
    }

    // The near field is z 0..5, the far field z 5..15, the cards and buttons below; see README.md for the pixels.
    static void BuildInGame()
    {
        CameraSetting fit = BuildCamera().AddComponent<CameraSetting>();
        fit.CamSizeS = 16;
        fit.CamSizeL = 20;
        Sound sound = BuildSound();

        // Templates are grouped under one switched-off object.
        GameObject prefabs = Off(Make("Prefabs", null, 0, 0, 0));
        GameObject footStep = Make("FootStep", prefabs, 0, 0, 0);
        GameObject effect = Make("GoalEffect", prefabs, 0, 0, 0);

        GameObject control = Make("InputControler", null, 0, 0, 0);
        GameMnrg game = control.AddComponent<GameMnrg>();
        InputControler input = control.AddComponent<InputControler>();
        StageMng stages = control.AddComponent<StageMng>();
        // Enemy templates are in the order Cat, Dog, Elephant, Mouse, while AllySpawning below
        // uses Cat, Dog, Mouse, Elephant.
        game.EnemyPrefab = new[] { Cat, Dog, Elephant, Mouse }.Select(k => Animal(prefabs, k, footStep, false)).ToArray();
        // Index order matters: 0 Box, 1 Hole, 2 WingLeft, 3 WingRight, 4 WoodenBox, 5 Step; the
        // next three lines reach into it by index.
        game.ObjectPrefab = new[] { "Box", "Hole", "WingLeft", "WingRight", "WoodenBox", "Step" }
            .Select(n => Make(n, prefabs, 0, 0, 0).AddComponent<ObjectDestroy>().gameObject).ToArray();
        Box(game.ObjectPrefab[1], 2, 1, 2).AddComponent<Hole>();
        game.ObjectPrefab[2].AddComponent<RotatingBlade>();
        game.ObjectPrefab[3].AddComponent<RotatingBlade>().IsRight = true;
        game.BG = new[] { Make("StageBG0", null, 0, -2, 10), Off(Make("StageBG1", null, 0, -2, 10)), Off(Make("StageBG2", null, 0, -2, 10)) };
        game._Text = new[] { Off(Make("WinText", null, 0, 2, 8)), Off(Make("LoseText", null, 0, 2, 8)) };
        game.Finish = Off(Make("Finish", null, 0, 2, 10));
        game.rend_MyLife = Lamps("MyLife", -3);
        game.rend_EnemyLife = Lamps("EnemyLife", 19);
        // The third material is the one Lit treats as a lost life.
        game.mat_Life = new[] { new Material("MyLamp"), new Material("EnemyLamp"), new Material("LostLamp") };
        game.Weight = new float[] { 2, 3, 10, 1 };
        game.Speed = new float[] { 60, 80, 40, 100 };
        game.WaitTimeInit = 2;
        // One wave per stage, each entry a wait in seconds and the enemy kind.
        stages.StageAnimalId = new[]
        {
            Wave((3, Cat), (2, Cat), (2, Elephant), (2, Cat), (2, Dog)),
            Wave((2, Mouse), (2, Dog), (2, Elephant), (2, Cat)),
        };
        stages.StageObjectId = new[]
        {
            Layout((Obj.Box, 4, 7), (Obj.Hole, -4, 8), (Obj.WingLeft, -5, 11), (Obj.WingRight, 5, 11)),
            Layout((Obj.WoodenBox, -4, 7), (Obj.Step, 0, 10), (Obj.Hole, 4, 8), (Obj.Null, 0, 0)),
        };
        input.LButton = Button("Left", "LButton", -6, false);
        input.RButton = Button("Right", "RButton", 6, true);

        // Starts at x -100, far outside the fields.
        Pointer pointer = Make("Pointer", null, -100, 0, 0).AddComponent<Pointer>();
        pointer._Sound = sound;
        pointer.AllySpawning = new[] { Cat, Dog, Mouse, Elephant }.Select(k => Animal(prefabs, k, footStep, true)).ToArray();

        Make("Meter", null, 0, 0, -3).AddComponent<Meter>();
        // The text is a child so that Status can find it by the path "CountNum/Text".
        Make("Text", Make("CountNum", null, -8, 0, -3), 0, 0, 0).AddComponent<TextMesh>();
        Make("NowStageIDText", null, 8, 0, 19).AddComponent<TextMesh>();

        GameObject moveCard = Make("MoveCard", null, 0, 0, -9);
        MoveTimer timer = moveCard.AddComponent<MoveTimer>();
        timer.OnCard = Make("OnCard", moveCard, 0, 0, 0);
        timer.OffCard = Make("OffCard", moveCard, 0, 0, 0);
        Make("Text", Make("LRButtonCard_3", moveCard, 0, 0, 0), 0, 0, 0).AddComponent<TextMesh>();

        // Four cards in a row at z -6, x -6, -2, 2, 6, with costs 4, 2, 1 and 7.
        MakeCard(Cat, 4, -6);
        MakeCard(Dog, 2, -2);
        MakeCard(Mouse, 1, 2);
        MakeCard(Elephant, 7, 6);

        GameObject pictures = Make("BG", null, 0, -1, 5);
        pictures.AddComponent<BG>().BackGround = Enumerable.Range(0, 4).Select(i => Off(Make("Picture" + i, pictures, 0, 0, 0))).ToArray();

        // Both fields span x -9..9 with tops at y 0; the goals stand up to y 2, so a click at z 14
        // hits UpGoal before FarField.
        Box(Make("NearField", null, 0, -0.5f, 2.5f, "SpawningArea"), 18, 1, 5);
        Box(Make("FarField", null, 0, -0.5f, 10, "BG"), 18, 1, 10);
        Box(Make("UpGoal", null, 0, 1, 14), 18, 2, 1).AddComponent<UpGoal>().GoalEffect = effect;
        Box(Make("DownGoal", null, 0, 1, -1), 18, 2, 1).AddComponent<DownGoal>().GoalEffect = effect;
        Box(Make("UpEnemyDest", null, 0, 1, 17), 18, 2, 1).AddComponent<UpEnemyDest>();
    }

    // An ally (Players) or an enemy (Enemys): three animation frames, footprints, and a body collider as a child.
    static GameObject Animal(GameObject prefabs, GameMnrg.AnimalType kind, GameObject footStep, bool ally)
    {
        GameObject g = Make(kind + (ally ? "Ally" : "Enemy"), prefabs, 0, 0, 0);
        g.AddComponent<Rigidbody>();
        // Allies hold their frames on the root object, enemies under a SpriteScale child.
        GameObject sprites = ally ? g : Make("SpriteScale", g, 0, 0, 0);
        Box(Make("Body", g, 0, 0.5f, 0, ally ? "Player" : "Enemy"), 1, 1, 1);
        // dynamic lets one block set the same field names on Players or Enemys; a name missing on
        // either type throws only at run time.
        dynamic animal = ally ? (Component)g.AddComponent<Players>() : g.AddComponent<Enemys>();
        animal.MyType = kind;
        // Only the first animation frame starts active.
        animal.AnimCard = new[] { Make("Anim0", sprites, 0, 1, 0), Off(Make("Anim1", sprites, 0, 1, 0)), Off(Make("Anim2", sprites, 0, 1, 0)) };
        animal.FootStep = footStep;
        animal.FootSize = new Vector3(0.3f, 1, 0.3f);
        animal.FootDoBeOf = 0.2f;
        animal.DistPos = 0.6f;
        animal.DestroyTime = 1.5f;
        animal.SpriteTimerMax = animal.SpriteTimer = 0.6f;
        animal.SpriteStandingTime = 0.1f;
        animal.FootStepTimerInit = 0.3f;
        return g;
    }

    static StageMng.StageAnimalArray Wave(params (float wait, GameMnrg.AnimalType kind)[] enemies) => new StageMng.StageAnimalArray
    {
        Contents = enemies.Select(e => new StageMng.StageAnimal { WaitTime = e.wait, EnemyType = e.kind }).ToArray()
    };

    static StageMng.StageObjectArray Layout(params (Obj type, float x, float z)[] objects) => new StageMng.StageObjectArray
    {
        Contents = objects.Select(o => new StageMng.StageObject { ObjType = o.type, Pos = new Vector3(o.x, 0.5f, o.z), Scl = Vector3.one }).ToArray()
    };

    /// <summary>
    /// Three lamps per side at x 7, 8, 9 on the given z.
    /// </summary>
    static Renderer[] Lamps(string name, float z) =>
        Enumerable.Range(0, 3).Select(i => Make(name + i, null, 7 + i, 0, z).AddComponent<Renderer>()).ToArray();

    static MoveButton Button(string name, string tag, float x, bool right)
    {
        // The tag, LButton or RButton, is the same text as the input field set from the result.
        GameObject g = Box(Make(name, null, x, 0, -9, tag), 3, 1, 2);
        MoveButton b = g.AddComponent<MoveButton>();
        b.IsRightButton = right;
        b.UnusableButton = Make("UnusableButton", g, 0, 0.5f, 0);
        return b;
    }

    static void MakeCard(GameMnrg.AnimalType kind, float cost, float x)
    {
        // Each card is tagged with its animal's name and has a 3 by 3 box to click.
        GameObject g = Box(Make(kind + "Card", null, x, 0, -6, kind.ToString()), 3, 1, 3);
        Card c = g.AddComponent<Card>();
        c._AnimalType = kind;
        c.SpawnCost = cost;
        // Edges start with only the black one on; Status reads an active white edge as the chosen
        // card.
        c.WhiteEdge = Off(Make("WhiteEdge", g, 0, 0.5f, 0));
        c.BlackEdge = Make("BlackEdge", g, 0, 0.5f, 0);
        c.RedEdge = Off(Make("RedEdge", g, 0, 0.5f, 0));
    }
}
