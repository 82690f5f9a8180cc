// The two scenes of the game, built in code with the objects and field values the scripts expect.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Game.Start loads build index 0, so the menu comes first, and the menu's play choice
        // loads index 1. Engine.LoadScene destroys every object before it calls the builder, so
        // each builder starts from an empty scene.
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, Level);
    }

    /// <summary>
    /// The coordinates are world positions even under a parent, because Transform keeps the world
    /// position when the parent is set and converts a set position into the parent's frame. An
    /// object made with active false hides its children too, since activeInHierarchy checks every
    /// parent.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject o = new GameObject(name) { tag = tag, activeSelf = active };
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// The box is centred on the object, and each size is a full width, so a height of 1 reaches
    /// half a unit above and below. It returns the object so the calls can be chained.
    /// </summary>
    static GameObject Box(GameObject o, float x, float y, float z, bool trigger)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// A kinematic body gets no gravity from Physics.Step, but its box still collides and triggers.
    /// The Rigidbody is returned so the player's body field can take it.
    /// </summary>
    static Rigidbody Body(GameObject o, float mass, bool kinematic)
    {
        Rigidbody body = o.AddComponent<Rigidbody>();
        body.mass = mass;
        body.isKinematic = kinematic;
        return body;
    }

    /// <summary>
    /// Each scene builds its own sound objects, because loading a scene destroys those of the scene
    /// before.
    /// </summary>
    static void Sounds()
    {
        SoundController sc = Make("SoundController", 0, 0, 0, null, "SoundController").AddComponent<SoundController>();
        sc.menuMusic = Make("menuMusic", 0, 0, 0, sc.gameObject).AddComponent<AudioSource>();
        sc.gameMusic = Make("gameMusic", 0, 0, 0, sc.gameObject).AddComponent<AudioSource>();
        GameObject Sound(string name)
        {
            GameObject o = Make(name, 0, 0, 0, sc.gameObject);
            o.AddComponent<AudioSource>();
            o.AddComponent<AudioSource>();
            return o;
        }
        sc.honk = Sound("honk");
        sc.bearAggro = Sound("bearAggro");
        sc.beaverSteal = Sound("beaverSteal");
        sc.beaverScared = Sound("beaverScared");
        sc.placedWood = Sound("placedWood");
        sc.hitTree = Sound("hitTree");
        sc.placedIce = Sound("placedIce");
        sc.hitIce = Sound("hitIce");
        sc.playerHit = Sound("playerHit");
    }

    /// <summary>
    /// Only StartPanel and PlayHL start visible. The highlights are children of StartPanel, so they
    /// disappear with it when another panel opens.
    /// </summary>
    static void Menu()
    {
        Sounds();
        StartMenu menu = Make("Menu", 0, 0, 0).AddComponent<StartMenu>();
        menu.startPanel = Make("StartPanel", 0, 0, 0);
        menu.controlsPanel = Make("ControlsPanel", 0, 0, 0, null, "Untagged", false);
        menu.creditsPanel = Make("CreditsPanel", 0, 0, 0, null, "Untagged", false);
        menu.starthl = Make("PlayHL", 0, 0, 0, menu.startPanel);
        menu.creditshl = Make("CreditsHL", 0, 0, 0, menu.startPanel, "Untagged", false);
        menu.controlshl = Make("ControlsHL", 0, 0, 0, menu.startPanel, "Untagged", false);
        menu.quithl = Make("QuitHL", 0, 0, 0, menu.startPanel, "Untagged", false);
    }

    static GameObject Item(string name, pickUpType type, float x, float y, float z, GameObject parent)
    {
        // The item is solid and not kinematic, with mass 1, so it falls and comes to rest on the
        // ground. Under the inactive Prefabs parent it stays still until it is copied.
        GameObject item = Box(Make(name, x, y, z, parent, "Pickup"), 0.5f, 0.5f, 0.5f, false);
        item.AddComponent<PickUp>().type = type;
        Body(item, 1, false);
        return item;
    }

    static void Level()
    {
        Sounds();
        // The ground's top is at y = 0 (centre -0.5, height 1), so the 1-unit player box centred
        // at y = 0.5 rests on it. It spans x and z from -20 to 20.
        Box(Make("Ground", 0, -0.5f, 0), 40, 1, 40, false);
        // This trigger spans y from -11 to -9, so it catches whatever falls off the ground's
        // edges.
        Box(Make("DeathPlane", 0, -10, 0), 200, 2, 200, true).AddComponent<DeathPlane>();

        GameController gc = Make("Controller", 0, 0, 0).AddComponent<GameController>();
        gc.timerInSeconds = 120;
        gc.pausePanel = Make("PausePanel", 0, 0, 0, null, "Untagged", false);
        gc.deathPanel = Make("DeathPanel", 0, 0, 0, null, "Untagged", false);
        gc.winPanel = Make("WinPanel", 0, 0, 0, null, "Untagged", false);
        // The Time text is a child of TimerPanel, so Game.Screen prints it with that panel and it
        // hides whenever the panel does.
        gc.timeTxt = Make("Time", 0, 0, 0, Make("TimerPanel", 0, 0, 0)).AddComponent<Text>();
        gc.winTxt = Make("WinTime", 0, 0, 0, gc.winPanel).AddComponent<Text>();

        // A knock-back of 100 gives 4 units a second; jumpPwr lifts the player for about a second.
        GameObject player = Box(Make("Player", 0, 0.5f, 0, null, "Player"), 1, 1, 1, false);
        PlayerController pc = player.AddComponent<PlayerController>();
        // Rigidbody.AddForce divides by this mass: 100 / 25 = 4 and 122.5 / 25 = 4.9 units a
        // second.
        pc.body = Body(player, 25, false);
        pc.speed = 10;
        pc.jumpPwr = 122.5f;
        // Animator and PlayerAnims must sit on one object, because Game.Frame reads QuakNow from
        // the Animator beside each PlayerAnims.
        GameObject model = Make("Model", 0, 0.5f, 0, player);
        model.AddComponent<Animator>();
        model.AddComponent<PlayerAnims>();
        // The hands are a trigger one unit ahead of the player, which starts facing +z. HeldObjPos
        // sits at y = 2, above the player's box.
        Box(Make("Hands", 0, 0.5f, 1, player), 1, 1, 1, true).AddComponent<PlayerPickup>().heldObjPos = Make("HeldObjPos", 0, 2, 0, player).transform;
        Box(Make("Voice", 0, 0.5f, 0, player), 6, 2, 6, true).AddComponent<HWEH>();
        // This places the camera 6 above and 12 behind the player's start at (0, 0.5, 0), the same
        // offset the camera test expects it to ease back to.
        CameraFollow cam = Make("Camera", 0, 6.5f, -12).AddComponent<CameraFollow>();
        cam.target = player;
        cam.speed = 5;

        // Because the parent is inactive, these templates stay out of the frame loop, physics and
        // Find. Copies made by Instantiate have no parent and keep activeSelf true, so the copies
        // are live.
        GameObject prefabs = Make("Prefabs", 0, 0, 0, null, "Untagged", false);
        GameObject wood = Item("Wood", pickUpType.wood, 0, 0, 0, prefabs);
        GameObject ice = Item("Ice", pickUpType.ice, 0, 0, 0, prefabs);
        GameObject beaver = Box(Make("Beaver", 0, 0, 0, prefabs, "Beaver"), 1, 1, 1, false);
        Body(beaver, 1, true);
        beaver.AddComponent<BeaverMove>().speed = 2;
        Box(Make("BeaverVision", 0, 0, 1, beaver), 1, 1, 1, true).AddComponent<BeaverVision>();

        // Ahead: an ice item, then the tree; to the right the ice rock, to the left the igloo.
        Item("Ice", pickUpType.ice, 0, 0.25f, 3, null);
        Box(Make("Tree", 0, 2, 8), 2, 4, 2, true).AddComponent<ResourceSource>().wood = wood;
        ResourceSource rock = Box(Make("IceRock", 8, 2, 2), 2, 4, 2, true).AddComponent<ResourceSource>();
        rock.wood = ice;
        rock.destroyOnHit = true;
        GameObject iglooObj = Box(Make("Igloo", -6, 1, 2), 2, 2, 2, true);
        iglooObj.AddComponent<Igloo>().blocks = new[] { Make("Block", -6, 0.5f, 2, iglooObj), Make("Block", -6, 1.5f, 2, iglooObj) };

        // Behind: the bridge, built from z = -6 toward the beavers' spawner.
        GameObject bridgeObj = Box(Make("Bridge", 0, 0.5f, -8, null, "Bridge"), 4, 2, 6, true);
        Bridge bridge = bridgeObj.AddComponent<Bridge>();
        // The planks lie at z = -6, -8 and -10, all inside the bridge box, which spans z from -11
        // to -5.
        for (int i = 0; i < 3; i++) Make("Plank", 0, 0.5f, -6 - 2 * i, bridgeObj).AddComponent<Plank>();
        bridge.coli = Make("Marker", 0, 0.5f, -6, bridgeObj);
        Spawner spawner = Box(Make("BeaverSpawner", 0, 0.5f, -16, null, "BeaverSpawner"), 2, 2, 2, true).AddComponent<Spawner>();
        spawner.spawnedObj = beaver;
        spawner.assignedBridge = bridgeObj;
        spawner.repeat = true;
        // Ten seconds is 500 frames of 0.02 s. The beaver test finds no beaver after 495 frames
        // and one after 505.
        spawner.intervalTime = 10;

        // Far ahead: a bear on patrol to the right and a following bear to the left.
        GameObject bear = Box(Make("Bear", 12, 0.5f, 12, null, "Bear"), 1, 1, 1, false);
        Body(bear, 100, false);
        // The sight box is 8 units wide around the bear. The patrol points are given in world
        // coordinates, so the holder's origin does not shift them.
        EnemyPoints patrol = Box(Make("BearSight", 12, 0.5f, 12, bear), 8, 2, 8, true).AddComponent<EnemyPoints>();
        patrol.speed = 3;
        patrol.pointsHolder = Make("TravelPoints", 0, 0, 0);
        Make("Point", 12, 0.5f, 12, patrol.pointsHolder, "TravelPoint");
        Make("Point", 16, 0.5f, 12, patrol.pointsHolder, "TravelPoint");
        Make("Point", 16, 0.5f, 16, patrol.pointsHolder, "TravelPoint");
        GameObject follower = Box(Make("Bear", -12, 0.5f, 12, null, "Bear"), 1, 1, 1, false);
        Body(follower, 100, false);
        Box(Make("BearSight", -12, 0.5f, 12, follower), 6, 2, 6, true).AddComponent<EnemyFollow>().speed = 3;
    }
}
