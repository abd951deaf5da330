// The list of levels, each built in code as its scene would hold it, fields set as an inspector would.
// Each level is built under an inactive root, then woken, as Unity wakes a loaded scene. Art is blank.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Levels
{
    /// <summary>
    /// Handles into the game level, set each time Field builds it and read by Game's screen.
    /// </summary>
    public static Player player;
    public static Rigidbody bee;
    public static Animator beeAnimator;
    public static Camera mainCamera;
    public static Light sun;
    public static Material sky;
    public static HUDHive hiveHud;

    /// <summary>
    /// Parents first, then places at world coordinates, so a child's numbers are absolute: Hud adds
    /// one to its owner's y itself.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Runs set right after the component is added, while the root is still inactive, so the fields
    /// are in place before the scene wakes, as an inspector's values would be.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    static Text Label(string name, Transform parent, string text = "") => Add<Text>(Make(name, parent), t => t.text = text);

    // A world-space canvas with a text over its owner, as AbstractElementHUD's "Add HUD" makes it.
    static void Hud(GameObject owner, string text)
    {
        // One unit above the owner, as its child.
        GameObject canvas = Make("Canvas", owner.transform, owner.transform.position.x, owner.transform.position.y + 1, owner.transform.position.z);
        Add<Canvas>(canvas, c => c.renderMode = RenderMode.WorldSpace);
        Add<LookAtCamera>(canvas);
        // Named after its owner, e.g. FlowerN1Text.
        Label(owner.name + "Text", canvas.transform, text);
    }

    public static void Splash()
    {
        GameObject root = new GameObject("Splash");
        // Inactive while it is built, in both levels; the SetActive(true) at the end wakes the
        // scene once every field is set.
        root.SetActive(false);
        Add<Canvas>(root);
        // Starts at alpha 0, so the screen skips it until that alpha rises.
        Image image = Add<Image>(Make("SplashImage", root.transform), i => i.color = new Color(1, 1, 1, 0));
        Add<AudioSource>(root);
        Add<SplashScreen>(root, s =>
        {
            s.imageSplashScreen = image;
            // Named so that a play of it can show by name among the screen's sounds.
            s.sound = new AudioClip { name = "Jingle" };
            s.canEscape = true;
        });
        root.SetActive(true);
    }

    public static void Field()
    {
        GameObject root = new GameObject("Field");
        root.SetActive(false);
        Transform scene = root.transform;
        GameObject prefabs = Make("Prefabs", scene);
        // Templates stay under an inactive holder, so they sit asleep while the scene runs.
        prefabs.SetActive(false);

        // 10 tall and centred at y -5, so its top is at y 0, under the bee at 0.5.
        Add<BoxCollider>(Make("Ground", scene, 0, -5, 0), b => b.size = new Vector3(1000, 10, 1000));

        // The camera: a rig that follows the bee, the camera inside it shaken and widened with speed.
        GameObject rig = Make("CameraRig", scene, 0, 2, -5);
        CameraController cameraController = Add<CameraController>(rig);
        // Placed at the rig's own world position.
        GameObject cam = Make("MainCamera", rig.transform, 0, 2, -5);
        mainCamera = Add<Camera>(cam);
        // These three effects become AccelerationFx's listeners below.
        AfxFov fov = Add<AfxFov>(cam, a => a._camera = mainCamera);
        AfxShake shake = Add<AfxShake>(cam, a =>
        {
            a._target = cam.transform;
            a._range = 0.2f;
            a._freqency = 20;
            a._ac = AnimationCurve.Linear(0, 0, 1, 1);
        });
        VignetteAndChromaticAberration vignette = Add<VignetteAndChromaticAberration>(cam);
        AfxVignette afxVignette = Add<AfxVignette>(cam, a => a._fx = vignette);

        // The bee.
        GameObject beeObject = Make("Bee", scene, 0, 0.5f, 0);
        bee = Add<Rigidbody>(beeObject);
        Add<SphereCollider>(beeObject);
        beeAnimator = Add<Animator>(beeObject);
        AudioSource buzz = Add<AudioSource>(beeObject);
        Walk walk = Add<Walk>(beeObject, w =>
        {
            w._acceleration = 20;
            w._speed = 3;
            w._rotationSpeed = 4;
        });
        Fly fly = Add<Fly>(beeObject, f =>
        {
            f._rotationSpeed = 3;
            f._limitAngle = new Vector3(30, 30, 20);
            f._speed = 8;
            f._acceleration = 10;
            f._trustPower = 12;
            // Evaluates to 1 for every input, since both ends of the line are 1.
            f._speedPerPitch = AnimationCurve.Linear(-1, 1, 1, 1);
        });
        // 3 as the starting quantity with 6 slot transforms; nectar below gets 1 and 4.
        Inventory pollen = Inventory(beeObject, "PollenSlot", 3, 6);
        Inventory nectar = Inventory(beeObject, "NectarSlot", 1, 4);
        player = Add<Player>(beeObject, p =>
        {
            p._animator = beeAnimator;
            // The camera controller is listed among the bee's controllers; the bee starts with
            // walk.
            p._controllers = new Controller[] { walk, fly, cameraController };
            p._initialController = walk;
            p._inventoryPollen = pollen;
            p._inventoryNectar = nectar;
        });
        // The camera is given the bee's Rigidbody, set once both exist.
        cameraController._player = bee;
        Add<AccelerationFx>(beeObject, a =>
        {
            // 8, the same as Fly's _speed.
            a._maxSpeed = 8;
            a._listeners = new AccelerationFxListener[] { fov, shake, afxVignette };
        });
        Add<LaunchSound>(beeObject, s =>
        {
            s.stoppedByNewEvent = true;
            s.sound = new AudioClip { name = "Buzz" };
            s.source = buzz;
            // Buzz plays on the bee's source from AIR_BLAST until COLLIDE_GROUND.
            s.eventLaunch = EnumEvent.AIR_BLAST;
            s.eventStop = EnumEvent.COLLIDE_GROUND;
        });
        Add<FollowPosition>(Make("BeeShadow", scene), f => f._target = beeObject);

        // The light of the day, the evening and the night, and the sky.
        sun = Add<Light>(Make("Sun", scene, 0, 10, 0));
        // Day, evening and night lights, tilted 50, 10 and -30 degrees about x with intensity 1,
        // 0.5 and 0.1; DayTimeView gets them in this order.
        DayTimeViewData[] times =
        {
            TimeOfDay("DayLight", scene, 50, 1f, new Color(1, 0.96f, 0.84f, 1)),
            TimeOfDay("EveningLight", scene, 10, 0.5f, new Color(1, 0.5f, 0.3f, 1)),
            TimeOfDay("NightLight", scene, -30, 0.1f, new Color(0.2f, 0.3f, 0.6f, 1)),
        };
        DayTimeView dayTimeView = Add<DayTimeView>(sun.gameObject, d =>
        {
            d._dtvd = new DayTimeViewData { _light = sun };
            d._dtvds = times;
            d._ac = AnimationCurve.Linear(0, 0, 1, 1);
        });
        sky = new Material { name = "SkyMaterial" };
        Add<SkyAnim>(Make("Sky", scene), s => s._material = sky);

        // The flowers on the way from the bee to the hive, a pollen or a nectar on each.
        GameObject pollenPrefab = PickUp<Pollen>("Pollen", prefabs.transform);
        GameObject nectarPrefab = PickUp<Nectar>("Nectar", prefabs.transform);
        // Flowers every 3 units along z, from 4 to 19, between the bee's start at 0 and the region
        // at 26.
        Flower("FlowerN1", scene, 4, nectarPrefab);
        Flower("FlowerP1", scene, 7, pollenPrefab);
        Flower("FlowerP2", scene, 10, pollenPrefab);
        Flower("FlowerP3", scene, 13, pollenPrefab);
        Flower("FlowerN2", scene, 16, nectarPrefab);
        Flower("FlowerP4", scene, 19, pollenPrefab);

        // A region of two areas that blooms once both are pollinated.
        GameObject bloom = Make("Bloom", scene, 0, 0, 26);
        Label("BloomText", bloom.transform, "Flowers bloom");
        // Bloom and bare soil share z 26; bloom starts inactive and bare soil active, matching the
        // region's lists of objects to display and to hide.
        bloom.SetActive(false);
        GameObject bare = Make("BareSoil", scene, 0, 0, 26);
        Label("BareSoilText", bare.transform, "Bare soil");
        Add<RegionPollination>(Make("Region", scene, 0, 0, 26), r =>
        {
            // AreaA at z 24 needs 2 pollen, and AreaB at z 28 needs 1.
            r.listAreaPollination = new[] { Area("AreaA", scene, 24, 2), Area("AreaB", scene, 28, 1) };
            r.listObjectToDisplay = new[] { bloom };
            r.listObjectToHide = new[] { bare };
            // A view from (6, 5, 20) looking at the region.
            r.posiCamera = View("RegionView", scene, new Vector3(6, 5, 20), new Vector3(0, 0, 26));
        });
        // An empty template, kept asleep under the prefab holder.
        GameObject particle = Make("PollinationParticle", prefabs.transform);
        Add<LaunchParticle>(Make("Particles", scene), l =>
        {
            l.prefab = particle;
            l.eventLaunch = EnumEvent.POLLINATION;
            l.loginParamPosition = "Position";
        });

        // The hive, its views, and the managers of the day and the shop.
        GameObject hive = Make("Hive", scene, 0, 1.5f, 34);
        // Centred at y 1.5 and 3 tall, the box spans the ground at 0 up to 3; as a trigger it lets
        // HiveTrigger see the Player enter.
        Add<BoxCollider>(hive, b =>
        {
            b.size = new Vector3(4, 3, 4);
            b.isTrigger = true;
        });
        Add<HiveTrigger>(hive);
        // A child of the hive but placed at world (0, 4, 34), 2.5 above the hive's centre.
        Add<SimpleRotate>(Make("HiveSign", hive.transform, 0, 4, 34), s => s.rotate = new Vector3(0, 90, 0));
        Add<LookAt>(Make("Signpost", scene, 2, 1, 2));
        GameObject managers = Make("GameManager", scene);
        Add<GameManager>(managers, g =>
        {
            g.cameraPlayer = cameraController;
            g.player = player;
            // A view 7 units short of the hive on z, at height 6, looking at its centre.
            g.transCamViewHive = View("HiveView", scene, new Vector3(0, 6, 27), hive.transform.position);
            // Respawn at the bee's starting point.
            g.positionRespawnPlayer = Make("Respawn", scene, 0, 0.5f, 0).transform;
            g.manageDayTimeView = dayTimeView;
        });
        ShopManager shop = Add<ShopManager>(managers, s =>
        {
            s.player = player;
            s.levelMaxPollen = 4;
            s.addByLevelPollen = 1;
            s.levelMaxNectar = 4;
            s.addByLevelNectar = 1;
            // Four prices in each list, as many as levelMax.
            s.listPricePollen = new[] { 3, 4, 5, 6 };
            s.listPriceNectar = new[] { 3, 4, 5, 6 };
        });
        // Its GoToDay is what the NextDay button calls.
        MenuManager menu = Add<MenuManager>(managers);

        // The HUD: cycle, time of day, tutorial, and the hive's shop.
        GameObject hud = Make("HUD", scene);
        Add<Canvas>(hud);
        Text cycle = Label("CycleText", hud.transform);
        Add<CompteurCycle>(cycle.gameObject, c => c.textCompteur = cycle);
        Text dayTime = Label("DayTimeText", hud.transform);
        Add<HUDDayTime>(dayTime.gameObject, h => h.textDayTime = dayTime);
        GameObject tuto = Make("Tuto", hud.transform);
        Image page = Add<Image>(Make("TutoPage", tuto.transform));
        Add<HUDTuto>(tuto, h =>
        {
            // Named so the tutorial page shows by name on the screen once the image gets a sprite.
            h.listSprite = new[] { new Sprite { name = "Page1" }, new Sprite { name = "Page2" }, new Sprite { name = "Page3" } };
            h.image = page;
        });
        GameObject hiveHudObject = Make("HiveHUD", hud.transform);
        Transform h = hiveHudObject.transform;
        Button nextDay = Add<Button>(Make("NextDay", h));
        nextDay.onClick.AddListener(menu.GoToDay);
        Add<Button>(Make("BuyPollen", h)).onClick.AddListener(shop.BuyPollen);
        Add<Button>(Make("BuyNectar", h)).onClick.AddListener(shop.BuyNectar);
        // The shop's texts and level images live under HiveHUD beside its buttons.
        hiveHud = Add<HUDHive>(hiveHudObject, hive =>
        {
            hive.buttonChangeState = nextDay;
            hive.textCostPollen = Label("CostPollen", h);
            hive.textCostNectar = Label("CostNectar", h);
            hive.textAllNectar = Label("AllNectar", h);
            hive.numberDay = Label("Day", h);
            hive.listImageLevelPollen = LevelImages("PollenLevel", h);
            hive.listImageLevelNectar = LevelImages("NectarLevel", h);
        });

        root.SetActive(true);
    }

    /// <summary>
    /// One transform per slot, numbered from 1 (PollenSlot1 to PollenSlot6), all at world (0, -0.1,
    /// 0) as children of the owner.
    /// </summary>
    static Inventory Inventory(GameObject owner, string slotName, int quantity, int slots)
    {
        Transform[] transforms = new Transform[slots];
        for (int i = 0; i < slots; i++)
        {
            transforms[i] = Make(slotName + (i + 1), owner.transform, 0, -0.1f, 0).transform;
        }
        return Add<Inventory>(owner, inventory =>
        {
            inventory._transforms = transforms;
            inventory._quantityStart = quantity;
        });
    }

    /// <summary>
    /// A light at (0, 10, 0), tilted angle degrees about x and turned -30 about y, wrapped as
    /// day-time data.
    /// </summary>
    static DayTimeViewData TimeOfDay(string name, Transform parent, float angle, float intensity, Color color)
    {
        GameObject go = Make(name, parent, 0, 10, 0);
        go.transform.rotation = Quaternion.Euler(angle, -30, 0);
        return new DayTimeViewData { _light = Add<Light>(go, l => { l.intensity = intensity; l.color = color; }) };
    }

    // A pickup: its body, the trigger sphere that attracts it, and a child collider that falls and lands.
    static GameObject PickUp<T>(string name, Transform parent) where T : PickUp, new()
    {
        GameObject go = Make(name, parent);
        // Kinematic and without gravity, so physics doesn't move the pickup's own body.
        Add<Rigidbody>(go, r =>
        {
            r.isKinematic = true;
            r.useGravity = false;
        });
        Add<SphereCollider>(go, s =>
        {
            // A trigger of radius 1.2, far larger than the 0.05 body below.
            s.radius = 1.2f;
            s.isTrigger = true;
        });
        Add<SphereCollider>(Make(name + "Body", go.transform), s => s.radius = 0.05f);
        Add<T>(go);
        return go;
    }

    /// <summary>
    /// Each flower gets an empty HUD text and a spawner of the given template.
    /// </summary>
    static void Flower(string name, Transform parent, float z, GameObject prefab)
    {
        GameObject go = Make(name, parent, 0, 1.5f, z);
        Hud(go, "");
        Add<SpawnerPickUp>(go, s =>
        {
            s.pickUpPrefab = prefab.GetComponent<PickUp>();
            s.numberCycleBeforeRespawn = 1;
        });
    }

    /// <summary>
    /// A trigger box 4 by 1 by 3 centred at y 0.5, so it rests on the ground, with an empty HUD
    /// text.
    /// </summary>
    static AreaPollination Area(string name, Transform parent, float z, int pollenToGrowUp)
    {
        GameObject go = Make(name, parent, 0, 0.5f, z);
        Add<BoxCollider>(go, b =>
        {
            b.size = new Vector3(4, 1, 3);
            b.isTrigger = true;
        });
        Hud(go, "");
        return Add<AreaPollination>(go, a => a.numberPollenToGrowUp = pollenToGrowUp);
    }

    /// <summary>
    /// LookAt turns the new transform toward lookAt, a world point.
    /// </summary>
    static Transform View(string name, Transform parent, Vector3 position, Vector3 lookAt)
    {
        Transform t = Make(name, parent, position.x, position.y, position.z).transform;
        t.LookAt(lookAt);
        return t;
    }

    /// <summary>
    /// Four inactive images, as many as each price list holds.
    /// </summary>
    static Image[] LevelImages(string name, Transform parent)
    {
        Image[] images = new Image[4];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = Add<Image>(Make(name + (i + 1), parent));
            images[i].gameObject.SetActive(false);
        }
        return images;
    }
}
