using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a level's objects as its scene file holds them; they wake on the first frame.
/// </summary>
public static class LevelScene
{
    public const int Background = 8;
    public const int PassThrough = 9;
    public const int Climbable = 10;

    /// <summary>
    /// Starts the engine over with its saved data in dataPath, signed out, and loads the level.
    /// </summary>
    public static void Load(int level, string dataPath)
    {
        EngineHost.Reset();
        Application.persistentDataPath = dataPath;
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        Random.InitState(level);
        Application.LoadLevel(level);
    }

    public static GameObject Child(string name, GameObject parent, Vector3 localPosition = default(Vector3))
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// A solid box, on the background layer unless told otherwise.
    /// </summary>
    public static GameObject Box(string name, Vector3 center, Vector3 size, int layer = Background)
    {
        GameObject box = new GameObject(name);
        box.layer = layer;
        box.transform.position = center;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    public static BoxCollider Trigger(GameObject go, Vector3 size)
    {
        BoxCollider trigger = go.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = size;
        return trigger;
    }

    /// <summary>
    /// The main camera with the menu (every button group a child), the camera follow, the music
    /// source and the on-screen controller.
    /// </summary>
    public static MenuController Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        MenuController menu = camera.AddComponent<MenuController>();
        foreach (FieldInfo field in typeof(MenuController).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(menu, Child(field.Name, camera));
            }
        }
        camera.AddComponent<SmoothCamera2D>();
        Child("TouchController", camera).AddComponent<TouchController>();
        return menu;
    }

    /// <summary>
    /// The level's settings object and the two parallax backgrounds it dresses.
    /// </summary>
    public static CamSet Backgrounds()
    {
        GameObject paralox = new GameObject("Paralox");
        Child("Bg 1", paralox).AddComponent<SpriteRenderer>();
        Child("Bg 2", paralox).AddComponent<SpriteRenderer>();
        CamSet camSet = new GameObject("CamSet").AddComponent<CamSet>();
        camSet.backg1 = new Sprite();
        camSet.backg2 = new Sprite();
        camSet.BackGround = new AudioClip();
        return camSet;
    }

    /// <summary>
    /// Teddy_main: 0.6 wide and 1 tall around its position, three feet rays, two head rays and
    /// two rays to each side, with its health, hit box, keyboard input, shield and shot.
    /// </summary>
    public static RaycastCharacterController Player(Vector3 position)
    {
        GameObject player = new GameObject("Teddy_main");
        player.tag = "Player";
        player.transform.position = position;
        player.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1f, 1f);
        player.AddComponent<AudioSource>();
        SimpleHealth health = player.AddComponent<SimpleHealth>();
        health.energySlider = new GameObject("EnergySlider").AddComponent<Slider>();
        player.AddComponent<SimpleCharacterInput>();

        RaycastCharacterController controller = player.AddComponent<RaycastCharacterController>();
        controller.backgroundLayer = Background;
        controller.passThroughLayer = PassThrough;
        controller.climableLayer = Climbable;
        controller.feetColliders = new RaycastCollider[] { Ray(-0.2f, 0f, RC_Direction.DOWN, 0.5f), Ray(0f, 0f, RC_Direction.DOWN, 0.5f), Ray(0.2f, 0f, RC_Direction.DOWN, 0.5f) };
        controller.headColliders = new RaycastCollider[] { Ray(-0.2f, 0f, RC_Direction.UP, 0.5f), Ray(0.2f, 0f, RC_Direction.UP, 0.5f) };
        controller.sides = new RaycastCollider[] { Ray(0f, -0.3f, RC_Direction.RIGHT, 0.3f), Ray(0f, 0.3f, RC_Direction.RIGHT, 0.3f), Ray(0f, -0.3f, RC_Direction.LEFT, 0.3f), Ray(0f, 0.3f, RC_Direction.LEFT, 0.3f) };
        controller.Shot = Shot();

        GameObject shield = Child("ShieldShots", player);
        shield.tag = "ShieldShot";
        Trigger(shield, new Vector3(1.2f, 1.2f, 1f));
        shield.AddComponent<SpriteRenderer>();
        shield.AddComponent<ShieldShot>();
        controller.ShieldShots = shield;

        player.AddComponent<HitBox>();
        Child("EndRight", player, new Vector3(10f, 0f, 0f));
        Child("EndLeft", player, new Vector3(-10f, 0f, 0f));
        return controller;
    }

    public static RaycastCollider Ray(float x, float y, RC_Direction direction, float distance)
    {
        RaycastCollider ray = new RaycastCollider();
        ray.offset = new Vector3(x, y, 0f);
        ray.direction = direction;
        ray.distance = distance;
        return ray;
    }

    /// <summary>
    /// The player's shot prefab.
    /// </summary>
    public static GameObject Shot()
    {
        GameObject shot = EngineHost.Prefab("Shot");
        shot.tag = "BasicShot";
        shot.AddComponent<AudioSource>();
        Trigger(shot, new Vector3(0.3f, 0.3f, 1f));
        shot.AddComponent<SpriteRenderer>();
        shot.AddComponent<BasicShot>();
        return shot;
    }

    /// <summary>
    /// An effect prefab that plays its particles and removes itself.
    /// </summary>
    public static GameObject Effect(string name)
    {
        GameObject effect = EngineHost.Prefab(name);
        effect.AddComponent<ParticleSystem>().duration = 0.5f;
        effect.AddComponent<BasicShotDestroy>();
        return effect;
    }

    /// <summary>
    /// An atom: red or blue as it decides at Start. Enemies drop it as a prefab.
    /// </summary>
    public static GameObject Atom(GameObject atom)
    {
        Trigger(atom, new Vector3(0.3f, 0.3f, 1f));
        Collect_Single_Health single = atom.AddComponent<Collect_Single_Health>();
        single.spriteAtom = atom.AddComponent<SpriteRenderer>();
        single.overlayRedAtom = Color.red;
        return atom;
    }

    /// <summary>
    /// A walking enemy patrolling from where it stands to pointB and back.
    /// </summary>
    public static EnemyLocalEasy Walker(Vector3 position, Vector3 pointB)
    {
        GameObject walker = new GameObject("EnemyLocalEasy");
        walker.tag = "Enemy";
        walker.transform.position = position;
        Trigger(walker, new Vector3(0.6f, 0.6f, 1f));
        walker.AddComponent<SpriteRenderer>();
        EnemyLocalEasy enemy = walker.AddComponent<EnemyLocalEasy>();
        enemy.pointB = pointB;
        enemy.timey = 2f;
        enemy.dmgammount = 1;
        enemy.animationRIGHT = new Vector3(1, 1, 1);
        enemy.animationLEFT = new Vector3(-1, 1, 1);
        return enemy;
    }

    /// <summary>
    /// A dark-energy orb of the level.
    /// </summary>
    public static Collect_Dark_Energy Orb(Vector3 position, int level, int number)
    {
        GameObject orb = new GameObject("DarkEnergy" + number);
        orb.transform.position = position;
        Trigger(orb, new Vector3(0.4f, 0.4f, 1f));
        orb.AddComponent<SpriteRenderer>();
        orb.AddComponent<AudioSource>();
        Collect_Dark_Energy energy = orb.AddComponent<Collect_Dark_Energy>();
        energy.level = level;
        energy.energy_number = number;
        return energy;
    }
}
