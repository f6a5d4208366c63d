// The scene Unity would load, built in code: every object, prefab and serialized field the game's scripts expect.
// Prefabs are kept inactive; materials are plain placeholders with the colour properties the scripts read.
using System.Collections.Generic;
using System.Reflection;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Generator.Modules;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Load builds every object inactive and adds components through Add, whose Set fills serialized
/// fields by reflection from name and value pairs. Only objects made through Root are switched on,
/// all at the end of Load and in creation order, so each component's references are already in
/// place when its object becomes active. Templates made through Prefab alone stay inactive for the
/// game to copy. The two colour mark infos are shared by the ball, the skins and the exchange
/// balls, and their colorMark strings match the door and exchange-ball child names.
/// </summary>
public static class Scene
{
    public static readonly Color Red = new Color(1, 0, 0);
    public static readonly Color Blue = new Color(0, 0, 1);

    /// <summary>
    /// Filled only by Root and cleared at the start of Load, so a second Load does not switch on
    /// objects from an earlier build.
    /// </summary>
    private static readonly List<GameObject> roots = new List<GameObject>();

    public static void Load()
    {
        Engine.Clear();
        roots.Clear();
        var redMark = new PlayerColorMark.MarkInfo { colorMark = "Red", playerMat = Mat("_EmissionColor", Red) };
        var blueMark = new PlayerColorMark.MarkInfo { colorMark = "Blue", playerMat = Mat("_EmissionColor", Blue) };

        // initPlayerSpeed is declared on CurvyMainGameController, and Set finds it by walking up
        // from MainGameController.
        var game = Add<MainGameController>(Root("GameController"), "initPlayerSpeed", 10f);
        var stage = Add<RoadConfig>(Root("Stage"), "roadMaterial", Mat("_Color", new Color(0.5f, 0.5f, 0.5f)));

        var road = Root("Road");
        var spline = Add<CurvySpline>(road);
        // Two control points: one at the origin and one 20 units ahead along z.
        var startPoint = spline.Add().transform;
        var lastPoint = spline.Add().transform;
        lastPoint.localPosition = new Vector3(0, 0, 20);
        var roadMesh = Child(road, "RoadMesh");
        roadMesh.tag = "Road";
        Add<Collider>(roadMesh);
        var roadGenerator = Add<CurvyPointGenerator>(road, "startPoint", startPoint, "lastPoint", lastPoint,
            "curvySegmentRangeStart", new Vector3(-1, -1, -5), "curvySegmentRangeEnd", new Vector3(1, 1, 5),
            "roadMeshRenderer", Add<Renderer>(roadMesh), "buildVolumeMesh", Add<BuildVolumeMesh>(road), "circlePathRadius", 300f);

        var playerPath = Root("PlayerPath");
        var playerController = Add<SplineController>(playerPath, "Spline", spline);
        // The playing ball is built as an inactive template, then parented under PlayerPath and
        // switched on by hand; PlayerPath itself waits for the end of Load.
        var ball = Ball("Ball", redMark);
        ball.transform.SetParent(playerPath.transform);
        ball.transform.localPosition = new Vector3(0, 0.5f, 0);
        ball.SetActive(true);

        var viewsPath = Root("ViewsPath");
        Add<SplineController>(viewsPath, "Spline", spline);
        var viewsManager = Add<ViewsGeneratorManager>(viewsPath);
        var generator = Child(viewsPath, "ViewsGenerator");
        Add<ViewsGenerator>(generator, "viewMinDistance", 10f);
        // Each Config call adds one more ViewGeneratorConfig to the same generator object. The two
        // ColorBlocks lines build two separate template copies.
        Config(generator, ColorBlocks(), 10, 0.5f, 1.5f, 1);
        Config(generator, ColorBlocks(), 10, 0.5f, 1.5f, 1);
        // After the prefab come the minimum view distance, the interval range and the half width
        // of the sideways offset: BlockDoor gets 40, 2 to 4, and ±2.
        Config(generator, BlockDoor(), 40, 2, 4, 2);
        Config(generator, BonusDoor(), 30, 2, 4, 1);
        Config(generator, ExchangeBalls(redMark, blueMark), 30, 2, 4, 0);
        Config(generator, CoinLine(), 20, 1, 2, 0);

        var canvas = Root("Canvas");
        Add<Canvas>(canvas);
        var homePanel = Child(canvas, "HomePanel");
        var ballzButton = Child(homePanel, "BallzButton");
        var badge = Child(ballzButton, "Badge");
        Add<Text>(Child(badge, "Text"));
        // Kept outside every root, so it stays an inactive template that HomePanel receives.
        var tipsPanel = Prefab("TipsPanel");
        Add<TipsPanel>(tipsPanel);
        Add<HomePanel>(homePanel, "tipsPanelPrefab", tipsPanel, "startButton", Child(homePanel, "StartButton"),
            "topButtons", Child(homePanel, "TopButtons"), "bottomButtons", Child(homePanel, "BottomButtons"),
            "ballzButton", ballzButton, "godmodeButton", Add<Button>(Child(homePanel, "GodModeButton")),
            "godModePanel", Add<GodModePanel>(Child(homePanel, "GodModePanel")));

        var hud = Child(canvas, "GameHUD");
        var scoreAnim = Child(canvas, "ScoreAdditionAnim");
        // Child objects are created active, so the score animation and the skin panel are switched
        // off here to stay hidden when Canvas turns on.
        scoreAnim.SetActive(false);
        var moneyAnim = Child(canvas, "MoneyAdditionAnim");
        var skinPanel = Child(canvas, "SkinPanel");
        skinPanel.SetActive(false);
        var ballSkins = Child(skinPanel, "BallSkins");
        // Classic costs 0 and starts selected; Ocean needs a best score of 50, since SkinItem
        // unlocks once BestScoreRecord reaches valueTask. Each skin prefab is its own ball
        // template with its own mark.
        var skins = new[] { Skin(ballSkins, "Classic", 0, true, Ball("Classic", redMark)), Skin(ballSkins, "Ocean", 50, false, Ball("Ocean", blueMark)) };
        var stageSkins = new[] { Add<SkinItem>(Child(Child(skinPanel, "StageSkins"), "Night"), "valueTask", 100) };

        // Names must match the declared fields exactly, spelling included (scoreAddtionText),
        // because a name no class declares makes Set throw.
        Set(game, "roadPath", spline, "playerSplineController", playerController, "player", ball.GetComponent<PlayerBase>(),
            "viewsGeneratorManager", viewsManager, "roadGenerator", roadGenerator, "roadConfig", stage,
            "gameHUD", Add<GameHUD>(hud, "scoreText", Add<Text>(Child(hud, "Score"))),
            "scoreAdditionAnim", Add<ScoreAdditionAnim>(scoreAnim, "explosionPrefab", Explosion(), "explosionParent",
                canvas.transform, "scoreAddtionText", Add<Text>(Child(scoreAnim, "Text"))),
            "moneyAdditionAnim", Add<MoneyAdditionAnim>(moneyAnim, "explosionPrefab", Explosion(), "explosionParent", moneyAnim.transform),
            "skinPanel", Add<SkinPanel>(skinPanel, "ballSkins", skins, "stageSkins", stageSkins));

        // Activation follows creation order: GameController, Stage, Road, PlayerPath, ViewsPath,
        // Canvas.
        foreach (var root in roots)
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// Builds an inactive ball template tagged Player with the components the player scripts read.
    /// Its ring and boom sphere start hidden, and PlayerBase shows the sphere on game over.
    /// </summary>
    private static GameObject Ball(string name, PlayerColorMark.MarkInfo mark)
    {
        var ball = Prefab(name);
        ball.tag = "Player";
        Add<Collider>(ball);
        Add<Rigidbody>(ball);
        Add<AudioSource>(ball);
        var ring = Child(ball, "Ring");
        ring.SetActive(false);
        var sphere = Child(ball, "BoomSphere");
        sphere.SetActive(false);
        var colorMark = Add<PlayerColorMark>(ball, "playerRenderer", Add<Renderer>(ball), "colorMark", mark);
        Add<PlayerBase>(ball, "boomSphereAnim", Add<PlayerBoomSphereAnim>(sphere, "playerColorMark", colorMark));
        Add<Renderer>(sphere, "sharedMaterial", Mat("_TintColor", new Color(1, 1, 1)));
        var movement = Add<PlayerMovement>(ball, "updateType", UpdateType.Update);
        Add<PlayerRotate>(ball, "rotateSpeed", new Vector3(360, 0, 0), "playermovement", movement);
        Add<PlayerOnRoad>(ball);
        Add<PlayerExchangeRingEffect>(ball, "exchangeEffectSprite", Add<SpriteRenderer>(ring));
        return ball;
    }

    /// <summary>
    /// BallSkinItem and SkinItem share one object, so the messages SkinItem sends on selection
    /// reach BallSkinItem.
    /// </summary>
    private static SkinItem Skin(GameObject parent, string name, int valueTask, bool selected, GameObject prefab)
    {
        var item = Child(parent, name);
        Add<BallSkinItem>(item, "skinPrefab", prefab);
        return Add<SkinItem>(item, "valueTask", valueTask, "selected", selected);
    }

    /// <summary>
    /// One door per colour, each named after its mark. A Center child carries a DoorCenter that
    /// points back to its door, and Program reads a centre's colour from its parent's name.
    /// </summary>
    private static GameObject ColorBlocks()
    {
        var blocks = Prefab("ColorBlocks");
        var doors = new List<ColorDoor>();
        foreach (var mark in new[] { "Red", "Blue" })
        {
            var door = Child(blocks, mark);
            Add<Collider>(door);
            Add<Renderer>(door, "sharedMaterial", Mat("_TintColor", mark == "Red" ? Red : Blue));
            Add<AudioSource>(door);
            doors.Add(Add<ColorDoor>(door, "playerMark", mark));
            var center = Child(door, "Center");
            Add<Collider>(center);
            Add<Renderer>(center);
            Add<DoorCenter>(center, "door", doors[doors.Count - 1]);
        }
        // Positions pair with doors by index: Red at x = -1.2, Blue at x = 1.2.
        Add<ColorBlocks>(blocks, "blocksLocalPositions", new[] { new Vector3(-1.2f, 0, 0), new Vector3(1.2f, 0, 0) },
            "blocks", doors.ToArray());
        return blocks;
    }

    private static GameObject BlockDoor()
    {
        var door = Prefab("BlockDoor");
        Add<Collider>(door);
        Add<BlockDoor>(door);
        return door;
    }

    /// <summary>
    /// The bonus door sits under a view object, while the generator and all three bonus handlers
    /// live on the door itself.
    /// </summary>
    private static GameObject BonusDoor()
    {
        var view = Prefab("BonusDoorView");
        var door = Child(view, "BonusDoor");
        Add<Collider>(door);
        Add<Renderer>(door, "sharedMaterial", Mat("_TintColor", new Color(1, 1, 0)));
        Add<BonusDoor>(door, "questionMark", Child(door, "QuestionMark"));
        Add<BonusGenerator>(door);
        Add<BonusHandlerGameOver>(door, "blockColor", new Color(0, 0, 0));
        Add<BonusHandlerMoney>(door);
        Add<BonusHandlerScore>(door);
        return view;
    }

    /// <summary>
    /// Balls are named after their marks in the order given and, like the blocks, are placed at x =
    /// -1.2 and 1.2 by index.
    /// </summary>
    private static GameObject ExchangeBalls(params PlayerColorMark.MarkInfo[] marks)
    {
        var view = Prefab("ExchangeBalls");
        var balls = new List<ExchangeBall>();
        foreach (var mark in marks)
        {
            var ball = Child(view, mark.colorMark);
            Add<Collider>(ball);
            balls.Add(Add<ExchangeBall>(ball, "playerColorMark", mark));
        }
        Add<ExchangeBalls>(view, "ballsLocalPositions", new[] { new Vector3(-1.2f, 0, 0), new Vector3(1.2f, 0, 0) },
            "balls", balls.ToArray());
        return view;
    }

    private static GameObject CoinLine()
    {
        var line = Prefab("CoinLine");
        var coin = Child(line, "Coin");
        Add<Collider>(coin);
        Add<TargetFollow>(coin);
        Add<Coin>(coin, "coin", Child(coin, "Model"), "collectionAnim", Child(coin, "CollectAnim"));
        Add<CoinLine>(line, "coin", coin.transform, "randomXPosRange", new RangeFloatSerializable { start = -2, end = 2 });
        return line;
    }

    /// <summary>
    /// Each call makes a new template, so the score and money animations get separate explosions.
    /// </summary>
    private static GameObject Explosion()
    {
        var explosion = Prefab("Explosion");
        Add<ParticleSystem>(explosion);
        return explosion;
    }

    /// <summary>
    /// An xRange of 0 gives no sideways offset, as for exchange balls and coin lines.
    /// </summary>
    private static void Config(GameObject generator, GameObject prefab, float minDistance, float minInterval, float maxInterval, float xRange)
    {
        Add<ViewGeneratorConfig>(generator, "prefab", prefab, "minViewDistance", minDistance,
            "generateTimeInterval", new RangeFloatSerializable { start = minInterval, end = maxInterval },
            "positionAdditionStart", new Vector3(-xRange, 0, 0), "positionAdditionEnd", new Vector3(xRange, 0, 0));
    }

    private static Material Mat(string property, Color color)
    {
        var material = new Material();
        material.SetColor(property, color);
        return material;
    }

    private static GameObject Root(string name)
    {
        var root = Prefab(name);
        roots.Add(root);
        return root;
    }

    private static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Children are created active at the parent's origin and show only once every object above
    /// them is active.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    private static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        return Set(go.AddComponent<T>(), fields);
    }

    /// <summary>
    /// fields holds name, value pairs. GetField does not return a base class's private fields, so
    /// the loop walks up the types until one declares the name. A name that no type declares runs
    /// type to null and throws, an odd count throws on the missing value, and a value of the wrong
    /// type fails in SetValue.
    /// </summary>
    public static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            for (var type = target.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }
}
