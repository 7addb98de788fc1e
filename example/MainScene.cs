// The main scene, built in code where Unity would load it from a scene file: every script in src/ with its public
// fields set as the inspector would, and the prefabs and animator controllers that the scripts load from Resources.
// The art is blank. The example runs this scene; the tests load it too.
using System.Collections.Generic;
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Each public field keeps a script or object that Build makes, so the example and the tests can
/// read or drive it after Load returns.
/// </summary>
public class MainScene
{
    /// <summary>
    /// The planet's layer; the player's groundLayer mask is 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int GroundLayer = 8;

    public PlayerController player;
    public LevelManager levelManager;
    public Transform planet;
    public GameObject absorb;
    public Camera mainCamera;
    public CameraZoom zoom;
    public MetabalCameraSwitch effectSwitch;
    public MetaballEffect effect;
    public BackgroundCam backgroundCam;
    public SeasonManager seasons;
    public MusicManager music;
    public SeasonParticleController seasonParticles;
    public ItemManager items;
    /// <summary>
    /// Two seeds, at 40° and 200°; only grownSeed has hasSecondStatus set.
    /// </summary>
    public PlantsBehavior seed, grownSeed;
    /// <summary>
    /// The node at 100° and the evil node at 300°; only the evil one gets evilState, chaserLevel 2
    /// and a ParticleSystem.
    /// </summary>
    public EnergyBehavior node, evilNode;
    public EvilPaticleController evilParticles;
    public EvilController chaser;
    public FlowerBehavior flower;
    /// <summary>
    /// Grass at 130° and special grass at 230°, the latter with isSpecial set.
    /// </summary>
    public GrassBehavior grass, specialGrass;
    public AnimalBehavior animal;
    /// <summary>
    /// The bird at 20°; a second bird at 250° is built too but kept in no field.
    /// </summary>
    public BirdBehavior bird;
    public CloudBehavior cloud;
    public ItemBehavior item;
    public FauxObject fauxObject;
    public ObstacleRotate obstacle;
    public RotateBehavior rotator;
    public MoonBehavior moon;
    public GameobjectPooler pooler;
    /// <summary>
    /// Spikes at 90° and 270°, both 226 from the centre.
    /// </summary>
    public GameObject spike, secondSpike;
    public Text energyText, journeyText, hintText;

    /// <summary>
    /// Host.LoadScene clears the earlier scene, assets, time and input, then runs Build, so every
    /// field is filled when Load returns; a later Load destroys this instance's objects.
    /// </summary>
    public static MainScene Load()
    {
        var scene = new MainScene();
        Host.LoadScene(scene.Build);
        return scene;
    }

    // A point at a degree clockwise from the top of the planet, at a radius from its centre.
    public static Vector3 At(float degree, float radius) =>
        new Vector3(radius * Mathf.Sin(degree * Mathf.PI / 180f), radius * Mathf.Cos(degree * Mathf.PI / 180f));

    /// <summary>
    /// Sets the world position, then parents the object only when a parent is given.
    /// </summary>
    static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        if (parent != null) o.transform.parent = parent;
        return o;
    }

    /// <summary>
    /// Adds a circle collider, a trigger unless told otherwise, and returns the object so calls
    /// nest as Circle(Make(...), r).
    /// </summary>
    static GameObject Circle(GameObject o, float radius, bool trigger = true)
    {
        CircleCollider2D circle = o.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// The host moves a kinematic body only to a MovePosition target, never by force or drag, and
    /// its colliders still count as having a body for trigger messages.
    /// </summary>
    static void Kinematic(GameObject o) => o.AddComponent<Rigidbody2D>().isKinematic = true;

    static Color Rgb(float r, float g, float b) => new Color(r, g, b);

    /// <summary>
    /// Controllers and prefabs are registered first so that scripts loading them from Resources
    /// find them. The host sends Start only on the first Step, so every field set below is in place
    /// before any Start.
    /// </summary>
    void Build()
    {
        // Bare controllers, each named after the Resources path it is registered under.
        foreach (string path in new[] { "Animal/Animal1", "Animal/bird1", "Animal/bird2", "Animal/bird3", "Animal/bird4",
                     "PlantAnimator/Grass 1", "PlantAnimator/Grass 2", "PlantAnimator/Grass 3", "PlantAnimator/Grass special" })
            Host.Register(path, new RuntimeAnimatorController { name = path });
        BuildPrefabs();

        // A solid 146-unit circle with no body: the host keeps the player's solid 4-unit circle at
        // 150 or more from the centre.
        GameObject planetObject = Circle(Make("Planet", Vector3.zero, "Planet"), 146f, false);
        planetObject.layer = GroundLayer;
        planet = planetObject.transform;
        var attraction = planetObject.AddComponent<PlanetAttraction>();

        // The player starts at (0, 300), 150 above the surface.
        GameObject playerObject = Circle(Make("Player", new Vector3(0, 300), "Player"), 4f, false);
        Rigidbody2D body = playerObject.AddComponent<Rigidbody2D>();
        // Each 0.02 s step computes v = (v + force / 0.04 × 0.02) / (1 + 25 × 0.02), that is (v +
        // force × 0.5) / 1.5.
        body.mass = 0.04f;
        body.drag = 25f;
        player = playerObject.AddComponent<PlayerController>();
        // Three sources on one object; Describe prints the pitch of the first.
        player.audio = playerObject.AddComponent<AudioSource>();
        player.evilSound = playerObject.AddComponent<AudioSource>();
        player.deadSound = playerObject.AddComponent<AudioSource>();
        player.planet = attraction;
        player.groundLayer = 1 << GroundLayer;
        player.RGround = 151f;
        player.RThreshold = 180f;
        player.RBase = 180f;
        player.upGravity = 1000f;
        player.speedrate = 2f;
        player.energyIncrement = 2f;
        player.energyMax = 10f;
        player.energyDecreasePerSec = 4f;
        player.particle = Make("particle", playerObject.transform.position, parent: playerObject.transform);
        player.solidcircle = Make("solidcircle", playerObject.transform.position, parent: playerObject.transform);
        // A 15-unit trigger child tagged Absorb; it takes part in trigger messages because the
        // host finds the player's Rigidbody2D on its parent.
        absorb = Circle(Make("Absorb", playerObject.transform.position, "Absorb", playerObject.transform), 15f);
        levelManager = Make("LevelManager", Vector3.zero).AddComponent<LevelManager>();

        GameObject cameraObject = Make("Main Camera", new Vector3(0, 300, -20), "MainCamera");
        mainCamera = cameraObject.AddComponent<Camera>();
        // Starts at 300; CameraZoom gets originalSize 120 below, and Describe prints the size each
        // second.
        mainCamera.orthographicSize = 300f;
        var faux = cameraObject.AddComponent<FauxCamera>();
        faux.target = playerObject.transform;
        faux.planet = planet;
        faux.damping = 0.05f;
        zoom = cameraObject.AddComponent<CameraZoom>();
        zoom.player = player;
        zoom.originalSize = 120f;
        zoom.easetime = 0.5f;
        effect = cameraObject.AddComponent<MetaballEffect>();
        effectSwitch = cameraObject.AddComponent<MetabalCameraSwitch>();
        effectSwitch.metabalEffect = effect;
        // Depth -1 is below the main camera's 0, so this camera renders first.
        GameObject background = Make("Background Camera", new Vector3(0, 170));
        background.AddComponent<Camera>().depth = -1f;
        backgroundCam = background.AddComponent<BackgroundCam>();

        seasons = Make("SeasonManager", Vector3.zero).AddComponent<SeasonManager>();
        // Background, Halo and Aurora get SpriteRenderers, Earth and Water SVGRenderers; four
        // colours for each, one per season, are set just below.
        seasons.Background = Make("Background", Vector3.zero);
        seasons.Background.AddComponent<SpriteRenderer>();
        seasons.Halo = Make("Halo", Vector3.zero);
        seasons.Halo.AddComponent<SpriteRenderer>();
        seasons.Aurora = Make("Aurora", Vector3.zero);
        seasons.Aurora.AddComponent<SpriteRenderer>();
        seasons.Earth = Make("Earth", Vector3.zero);
        seasons.Earth.AddComponent<SVGRenderer>();
        seasons.Water = Make("Water", Vector3.zero);
        seasons.Water.AddComponent<SVGRenderer>();
        (seasons.SpringBG, seasons.SummerBG, seasons.FallBG, seasons.WinterBG) = (Rgb(0.8f, 0.95f, 0.85f), Rgb(0.6f, 0.85f, 1f), Rgb(1f, 0.8f, 0.6f), Rgb(0.2f, 0.25f, 0.4f));
        (seasons.SpringHalo, seasons.SummerHalo, seasons.FallHalo, seasons.WinterHalo) = (Rgb(1f, 0.9f, 0.95f), Rgb(1f, 1f, 0.7f), Rgb(1f, 0.7f, 0.4f), Rgb(0.7f, 0.9f, 1f));
        (seasons.SpringEarth, seasons.SummerEarth, seasons.FallEarth, seasons.WinterEarth) = (Rgb(0.4f, 0.8f, 0.4f), Rgb(0.2f, 0.6f, 0.2f), Rgb(0.7f, 0.5f, 0.2f), Rgb(0.95f, 0.95f, 1f));
        (seasons.SpringWater, seasons.SummerWater, seasons.FallWater, seasons.WinterWater) = (Rgb(0.4f, 0.7f, 1f), Rgb(0.2f, 0.5f, 0.9f), Rgb(0.3f, 0.4f, 0.6f), Rgb(0.8f, 0.9f, 1f));

        GameObject musicObject = Make("MusicManager", Vector3.zero);
        music = musicObject.AddComponent<MusicManager>();
        music.sm = seasons;
        music.bgm = musicObject.AddComponent<AudioSource>();
        music.opening = musicObject.AddComponent<AudioSource>();
        // The opening source starts playing here, before any script's Start.
        music.opening.Play();

        GameObject particles = Make("Season particles", new Vector3(0, 250));
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<ParticleSystemRenderer>();
        seasonParticles = particles.AddComponent<SeasonParticleController>();
        // Its four materials are blank and named after the seasons.
        seasonParticles.sm = seasons;
        (seasonParticles.spring, seasonParticles.summer, seasonParticles.fall, seasonParticles.winter) =
            (new Material { name = "spring" }, new Material { name = "summer" }, new Material { name = "fall" }, new Material { name = "winter" });

        items = Make("ItemManager", Vector3.zero).AddComponent<ItemManager>();
        items.R = 155f;
        items.StartDegree = 360f;
        items.ItemIncrement = 90f;
        items.blueStartDegree = 450f;
        items.blueIncrement = 180f;

        // Seeds are tagged Seed and sit 150 from the centre, like all plants.
        seed = Seed(40f, false);
        grownSeed = Seed(200f, true);
        node = Node(100f, false);
        evilNode = Node(300f, true);
        evilParticles = evilNode.gameObject.AddComponent<EvilPaticleController>();
        evilParticles.nodeBehavior = evilNode.GetComponent<NodeBehavior>();

        flower = Plant<FlowerBehavior>("Flower", 60f);
        grass = Plant<GrassBehavior>("Grass", 130f);
        specialGrass = Plant<GrassBehavior>("Special grass", 230f);
        specialGrass.isSpecial = true;

        // On the surface at 160°, 146 from the centre, with its sprite renderer disabled.
        GameObject animalObject = Make("Animal", At(160f, 146f));
        animalObject.AddComponent<Animator>();
        animalObject.AddComponent<SpriteRenderer>().enabled = false;
        animal = animalObject.AddComponent<AnimalBehavior>();
        animal.seasonManager = seasons;
        animal.type = 1;
        // Bird reads the seasons field, so SeasonManager must already be built.
        bird = Bird(20f);
        Bird(250f);

        cloud = Circle(Make("Cloud", At(320f, 160f)), 12f).AddComponent<CloudBehavior>();
        cloud.shrinkSpeed = 1f;
        // At the start it overlaps the player: the distance 4 is below the radii 3 + 4.
        item = Circle(Make("Item", new Vector3(0, 296)), 3f).AddComponent<ItemBehavior>();
        fauxObject = Make("Tree", At(45f, 146f)).AddComponent<FauxObject>();
        obstacle = Make("Obstacle", Vector3.zero).AddComponent<ObstacleRotate>();
        obstacle.rotateSpeed = 20f;
        // Placed at (0, 400), and its position field is given the same point.
        rotator = Make("Star", new Vector3(0, 400)).AddComponent<RotateBehavior>();
        rotator.rotaterate = 30f;
        rotator.player = playerObject.transform;
        rotator.position = new Vector3(0, 400);
        moon = Make("Moon", new Vector3(0, 350)).AddComponent<MoonBehavior>();
        moon.player = playerObject.transform;
        // The node template is made inactive so that it stays out of FindAll and gets no messages.
        pooler = Make("Pooler", Vector3.zero).AddComponent<GameobjectPooler>();
        pooler.nodeObject = Make("Node", Vector3.zero);
        pooler.nodeObject.SetActive(false);
        pooler.queueNodeAmount = 5;
        Make("FrameRate", Vector3.zero).AddComponent<FrameRate>();

        // At(-20, 151) is about (-51.6, 141.9); baseDegree repeats the -20°. A kinematic 4-unit
        // trigger.
        GameObject chaserObject = Circle(Make("Chaser", At(-20f, 151f)), 4f);
        Kinematic(chaserObject);
        chaser = chaserObject.AddComponent<EvilController>();
        chaser.baseDegree = -20f;
        chaser.speedRateDecre = 0.5f;
        chaser.sizeIncre = 0.5f;
        chaser.RGround = 151f;

        spike = Spike(90f);
        secondSpike = Spike(270f);

        // Each text shares its object with a UI script; Describe prints all three texts.
        energyText = Make("Energy text", Vector3.zero).AddComponent<Text>();
        energyText.gameObject.AddComponent<SeedUI>();
        journeyText = Make("Journey text", Vector3.zero).AddComponent<Text>();
        journeyText.gameObject.AddComponent<HighScoreManager>();
        hintText = Make("Hint text", Vector3.zero).AddComponent<Text>();
        hintText.gameObject.AddComponent<HintUI>().hints = new List<string> { "按空格跳跃", "按住空格滑翔", "种子带来能量" };
    }

    /// <summary>
    /// Registering each prefab takes its object tree out of the scene until Instantiate copies it.
    /// </summary>
    static void BuildPrefabs()
    {
        GameObject white = Circle(Make("White spirit", Vector3.zero), 3f);
        white.AddComponent<AudioSource>();
        var spirit = white.AddComponent<SpiritBehavior>();
        spirit.halo = Make("halo", Vector3.zero, parent: white.transform);
        spirit.solidcircle = Make("solidcircle", Vector3.zero, parent: white.transform);
        spirit.trail = Make("trail", Vector3.zero, parent: white.transform);
        spirit.absorb = Circle(Make("absorb", Vector3.zero, "Absorb", white.transform), 6f);
        spirit.maxSize = 3f;
        spirit.deltaAngle = 8f;
        spirit.damping = 0.05f;
        spirit.absorbSpeed = 100f;
        // When instantiated, the host's Copy points halo, solidcircle, trail and absorb at the
        // copy's own children.
        Host.Register("White spirit", white);

        GameObject blue = Circle(Make("BlueSpirit", Vector3.zero, "BlueSpirit"), 4f);
        blue.AddComponent<BlueSpiritBehavior>();
        Host.Register("BlueSpirit", blue);

        foreach (string explode in new[] { "PlayerExplode", "NodeExplode" })
        {
            GameObject o = Make(explode, Vector3.zero);
            o.AddComponent<SelfDestroy>();
            Host.Register(explode, o);
        }
    }

    static PlantsBehavior Seed(float degree, bool hasSecondStatus)
    {
        PlantsBehavior plant = Plant<PlantsBehavior>("Seed", degree, "Seed");
        plant.hasSecondStatus = hasSecondStatus;
        return plant;
    }

    /// <summary>
    /// Every plant sits 150 from the centre with a 5-unit trigger and an Animator; T is the script
    /// added last and returned.
    /// </summary>
    static T Plant<T>(string name, float degree, string tag = "Untagged") where T : MonoBehaviour, new()
    {
        GameObject o = Circle(Make(name, At(degree, 150f), tag), 5f);
        o.AddComponent<Animator>();
        return o.AddComponent<T>();
    }

    /// <summary>
    /// Nodes sit 152 from the centre, tagged Energy with a 3-unit trigger; the EnergyBehavior is
    /// returned and the NodeBehavior sits beside it.
    /// </summary>
    static EnergyBehavior Node(float degree, bool evil)
    {
        GameObject o = Circle(Make(evil ? "Evil node" : "Node", At(degree, 152f), "Energy"), 3f);
        NodeBehavior behavior = o.AddComponent<NodeBehavior>();
        behavior.evilState = evil;
        behavior.chaserLevel = evil ? 2 : 0;
        if (evil) o.AddComponent<ParticleSystem>();
        return o.AddComponent<EnergyBehavior>();
    }

    /// <summary>
    /// An instance method because it reads the seasons field; the body is kinematic, 230 from the
    /// centre.
    /// </summary>
    BirdBehavior Bird(float degree)
    {
        GameObject o = Make("Bird", At(degree, 230f));
        o.AddComponent<Animator>();
        o.AddComponent<SpriteRenderer>().enabled = false;
        Kinematic(o);
        BirdBehavior b = o.AddComponent<BirdBehavior>();
        b.sm = seasons;
        b.cycle = 5f;
        b.speedRatio = 1f;
        return b;
    }

    /// <summary>
    /// A 5-unit kinematic trigger tagged Spike, 226 from the centre.
    /// </summary>
    static GameObject Spike(float degree)
    {
        GameObject o = Circle(Make("Spike", At(degree, 226f), "Spike"), 5f);
        Kinematic(o);
        return o;
    }
}
