// The host's part: builds in code the scene that the Unity editor would load, with every field
// that the scripts read set as the scene would set it. Prefabs are made assets, outside the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BehaviorDesigner.Runtime;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Each value is used both as an object's layer and as a mask built with 1 &lt;&lt; layer;
    /// CrowdLayer 9, for example, gives mask 512.
    /// </summary>
    public const int GroundLayer = 8, CrowdLayer = 9, WallLayer = 10;

    public GameManager Manager;
    public MainBehavior Main;
    public RankListUI RankList;
    public TimeUpPageBehavior TimeUp;
    public Text Time;
    public Text Kills;
    public Renderer Wall;
    public Transform MenuCamera;
    public CinemachineFramingTransposer Transposer;

    /// <summary>
    /// A null parent leaves the object at the root. Setting the parent keeps the object's world
    /// position, so callers set positions in world terms.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var obj = new GameObject(name, components);
        obj.transform.parent = parent;
        return obj;
    }

    /// <summary>
    /// Listing RectTransform in the constructor makes it the object's transform in place of a plain
    /// Transform.
    /// </summary>
    static T UI<T>(string name, Transform parent) where T : Component => Make(name, parent, typeof(RectTransform)).AddComponent<T>();

    /// <summary>
    /// The collider is an axis-aligned box centred on the object's position. The layer is set on
    /// the object itself, so all of the object's colliders share it.
    /// </summary>
    static Collider Box(GameObject obj, Vector3 size, int layer, bool isTrigger)
    {
        var box = obj.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = isTrigger;
        obj.layer = layer;
        return box;
    }

    static Material NewMaterial(string name, Color color) => new Material(Shader.Find("Standard")) { name = name, color = color };

    /// <summary>
    /// A crowd's leader: its tree, a model, and a trigger body on the crowd layer.
    /// </summary>
    static Leader Crowd(GameObject obj, string tag, Material material, ScoreBoard board, Crown crown)
    {
        obj.tag = tag;
        obj.transform.position = new Vector3(0, 0.5f, 0);
        var leader = obj.AddComponent<Leader>();
        leader.Tree = obj.AddComponent<BehaviorTree>();
        leader.SurroundLayerMask = 1 << CrowdLayer;
        leader.ScoreBoard = board;
        leader.Crown = crown;
        Make("Model", obj.transform, typeof(SkinnedMeshRenderer)).GetComponent<Renderer>().material = material;
        var body = Make("Body", obj.transform);
        body.tag = tag;
        body.transform.position = new Vector3(0, 1, 0);
        Box(body, new Vector3(1, 1, 1), CrowdLayer, true);
        return leader;
    }

    /// <summary>
    /// Builds an Image row with one Text child for each name in texts, in that order, plus a Logo
    /// Image. The row script T is added only after all these children exist.
    /// </summary>
    static T Row<T>(string name, Transform parent, params string[] texts) where T : Component
    {
        var row = UI<Image>(name, parent);
        foreach (var text in texts)
            UI<Text>(text, row.transform);
        UI<Image>("Logo", row.transform);
        return row.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Engine.Reset runs before any object is made, since each new GameObject registers itself with
    /// Engine.
    /// </summary>
    public static Scene Build()
    {
        Engine.Reset();
        var scene = new Scene();
        var camera = Make("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        // The main camera looks straight down from height 30. A click at screen (640, 960), 100
        // pixels right of the centre, casts from (10, 30, 0).
        camera.transform.position = new Vector3(0, 30, 0);
        scene.MenuCamera = Make("Menu Camera", null, typeof(Camera), typeof(CameraMovement)).transform;
        scene.MenuCamera.position = new Vector3(0, 20, -40);
        var vcam = Make("CM vcam", null, typeof(CinemachineVirtualCamera), typeof(CinemachineFramingTransposer));
        scene.Transposer = vcam.GetComponent<CinemachineFramingTransposer>();

        var ground = Make("Ground", null);
        // A 1-unit-thick, 200-unit-square box centred at -0.5, so its top surface lies at y 0.
        ground.transform.position = new Vector3(0, -0.5f, 0);
        Box(ground, new Vector3(200, 1, 200), GroundLayer, false);
        var wall = Make("Wall", null, typeof(Renderer));
        wall.transform.position = new Vector3(0, 15, 0);
        // A 12 by 12 slab at height 15 lies between the camera and the centre; only rays masked
        // for WallLayer can hit it.
        Box(wall, new Vector3(12, 1, 12), WallLayer, false);
        scene.Wall = wall.GetComponent<Renderer>();
        scene.Wall.material = NewMaterial("Wall", new Color(0.5f, 0.5f, 0.5f));

        var colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(0, 1, 1), new Color(1, 0, 1), new Color(1, 0.5f, 0), new Color(0.5f, 0, 1) };
        // Ten group materials that all start white; index 1 goes to the Enemy prefab.
        var groupMaterials = Enumerable.Range(0, 10).Select(i => NewMaterial("Group" + i, Color.white)).ToList();

        // Prefabs
        var board = UI<ScoreBoard>("ScoreBoard", null);
        board.Offset = new Vector2(0, 50);
        board.MyOffset = new Vector2(0, 60);
        board.Append = board.MyAppend = new Vector2(60, 40);
        UI<Text>("Score", board.transform);
        UI<Image>("Background", board.transform);
        var arrow = UI<Image>("Arrow", board.transform).gameObject.AddComponent<ArrowDirection>();
        arrow.BoardOffset = board.transform;
        arrow.ScoreBoard = board;
        arrow.Radius = 80;
        arrow.MyRadius = 60;
        var crown = UI<Crown>("Crown", null);
        crown.Offset = new Vector2(0, 60);
        crown.Shown = UI<Image>("Shown", crown.transform).gameObject;
        var circle = Make("CollectCircle", null);
        // A 2 by 2 trigger on layer 0, wider than the walker's 1-unit body.
        Box(circle, new Vector3(2, 1, 2), 0, true);
        var bot = Make("Bot", null);
        bot.tag = "Neutral";
        var walker = bot.AddComponent<NeutralBotBehaviour>();
        walker.Tree = bot.AddComponent<BehaviorTree>();
        walker.CollectCircle = circle;
        Make("Model", bot.transform, typeof(Renderer)).GetComponent<Renderer>().material = NewMaterial("Neutral", new Color(0.8f, 0.8f, 0.8f));
        var botBody = Make("Body", bot.transform);
        botBody.transform.position = new Vector3(0, 0.5f, 0);
        // Set in world terms after parenting, so the body sits 0.5 above a root at the origin. A
        // leader's body at 1 sits the same 0.5 above its root at 0.5.
        Box(botBody, new Vector3(1, 1, 1), CrowdLayer, false);
        var enemy = Make("Enemy", null);
        Crowd(enemy, "Untagged", groupMaterials[1], board, crown);
        foreach (var prefab in new[] { board.gameObject, crown.gameObject, circle, bot, enemy })
            Engine.MakeAsset(prefab);

        // UI: pages register in their Awake, so they are made before GameManager.
        var canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        UI<ScoreBoardParent>("ScoreBoards", canvas);
        UI<CrownParent>("Crowns", canvas);
        // The page objects sit outside the canvas, and each one gets a UIObj list holding its
        // single canvas root.
        var pages = Make("Pages", null).transform;
        var mainUI = Make("MainUI", canvas, typeof(RectTransform));
        var gameUI = Make("GameUI", canvas, typeof(RectTransform));
        var defeatedUI = Make("DefeatedUI", canvas, typeof(RectTransform));
        var timeUpUI = Make("TimeUpUI", canvas, typeof(RectTransform));
        Make("MainPage", pages).AddComponent<MainPage>().UIObj = new List<GameObject> { mainUI };
        Make("GamePage", pages).AddComponent<GamePage>().UIObj = new List<GameObject> { gameUI };
        Make("DefeatedPage", pages).AddComponent<DefeatedPage>().UIObj = new List<GameObject> { defeatedUI };
        Make("TimeUpPage", pages).AddComponent<TimeUpPage>().UIObj = new List<GameObject> { timeUpUI };

        // MainBehavior lives on the MainUI root, so it is active in the hierarchy only while that
        // root is.
        scene.Main = mainUI.AddComponent<MainBehavior>();
        scene.Main.ColoredText = new List<Text> { UI<Text>("Title", mainUI.transform) };
        scene.Main.ColoredImg = new List<Image> { UI<Image>("StartButton", mainUI.transform) };
        scene.Main.NameUI = UI<InputField>("Name", mainUI.transform);

        scene.Time = UI<Text>("Time", gameUI.transform);
        var timeShower = scene.Time.gameObject.AddComponent<TimeShower>();
        scene.Kills = UI<Text>("Kills", gameUI.transform);
        scene.RankList = Make("RankList", gameUI.transform, typeof(RectTransform)).AddComponent<RankListUI>();
        // Three rank rows plus a separate MyRank row, each with Name and Score texts in that
        // order.
        scene.RankList.RankItems = Enumerable.Range(1, 3).Select(i => Row<RankItemUI>("Rank" + i, scene.RankList.transform, "Name", "Score")).ToList();
        scene.RankList.MyRank = Row<RankItemUI>("MyRank", scene.RankList.transform, "Name", "Score");

        var defeated = defeatedUI.AddComponent<DefeatedPageBehavior>();
        defeated.EatPlayerNameUI = UI<Text>("Winner", defeatedUI.transform);
        defeated.NoUI = UI<Text>("Rank", defeatedUI.transform);

        scene.TimeUp = timeUpUI.AddComponent<TimeUpPageBehavior>();
        // Ten time-up rows stacked 150 pixels apart downward: row 1 sits at y 0 and row 10 at y
        // -1350. DefeatedImg is added after the row script, unlike the row's other children.
        for (int i = 0; i < 10; i++)
        {
            var row = Row<TimeUpRankItemUI>("Row" + (i + 1), timeUpUI.transform, "Name", "Score", "No");
            UI<Image>("DefeatedImg", row.transform);
            ((RectTransform)row.transform).anchoredPosition = new Vector2(0, -150 * i);
        }

        // The crowds
        var player = Make("Player", null);
        // The player is tagged Group0 and gets its own white material, not one from the group
        // list.
        var playerLeader = Crowd(player, "Group0", NewMaterial("Player", Color.white), board, crown);
        playerLeader.ExtScore = scene.Kills.gameObject.AddComponent<ExtScore>();
        player.AddComponent<AdjustCameraByPlayerScore>().VMCamera = vcam.GetComponent<CinemachineVirtualCamera>();
        var protect = player.AddComponent<PlayerViewProtect>();
        protect.LayerMask = 1 << WallLayer;
        protect.ProtectMaterial = NewMaterial("Protect", new Color(1, 1, 1, 0.3f));
        var target = Make("Target", null);
        target.layer = GroundLayer;
        // The target is on the ground layer but has no collider, so a MouseTarget ray masked to
        // ground hits only the Ground box.
        target.transform.position = player.transform.position;
        target.AddComponent<MouseTarget>().LayerMask = 1 << GroundLayer;

        var manager = Make("GameManager", null);
        var colorPool = manager.AddComponent<ColorPool>();
        colorPool.Colors = colors.ToList();
        var namePool = manager.AddComponent<NamePool>();
        // Names.txt is read from beside the executable; a missing file throws here, and Build
        // stops.
        namePool.NameAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Names.txt")));
        scene.Manager = manager.AddComponent<GameManager>();
        var game = scene.Manager;
        game.EatSound = Make("EatSound", manager.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        game.Dead = Make("DeadSound", manager.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        // Play begins on the page named "Main".
        game.CurrentPage = "Main";
        game.RandomColorPool = colorPool;
        game.RandomNamePool = namePool;
        game.TimeShower = timeShower;
        game.Target = target.transform;
        game.Player = player.transform;
        game.EnemyParent = Make("Enemies", null).transform;
        game.Enemy = enemy;
        game.RandomBotParent = Make("Bots", null).transform;
        game.Bot = bot;
        // Stored unscaled: PointScale halves them, leaders 30 units and walkers 15 from the centre.
        game.PlayerSpawnPoints = Enumerable.Range(0, 10).Select(i => new Vector2(60 * (float)Math.Cos(i * Math.PI / 5), 60 * (float)Math.Sin(i * Math.PI / 5))).ToList();
        // Twelve walker points at 30-degree steps on a radius-30 ring; point 3 is (0, 30), which
        // halving puts at (0, 15). The ten leader points above step 36 degrees on radius 60, so
        // point 5 is (-60, 0).
        game.BotSpawnPoints = Enumerable.Range(0, 12).Select(i => new Vector2(30 * (float)Math.Cos(i * Math.PI / 6), 30 * (float)Math.Sin(i * Math.PI / 6))).ToList();
        game.MaterialsOfGroup = groupMaterials;
        // The same InputField that the main page shows, so the typed name is read from it.
        game.SelectedName = scene.Main.NameUI;
        game.DefeatedPageBehavior = defeated;
        return scene;
    }
}
