// The example's two scenes, built in code as the scene files would hold them. Missing art and sound
// are blank placeholders: named objects and clips with a length.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Engine.Load calls Menu or Game after clearing every object, and each GameObject constructed here
/// joins the object list at once. Scripts get Awake and Start only on the next frame, so every
/// field set below is in place before any script runs.
/// </summary>
public static class Scenes
{
    // Spawn point offsets by openingDirection: 1 top, 2 bottom, 3 right, 4 left.
    static readonly Vector3[] doors = { default, new Vector3(0, 0, 10), new Vector3(0, 0, -10), new Vector3(10, 0, 0), new Vector3(-10, 0, 0) };

    public static void Menu()
    {
        // Both scenes build their own Music object, because a scene load destroys every object.
        MusicObject();
        Make("MainMenu").AddComponent<MainMenu>();
        GameObject options = Make("Options");
        VolumeControls volume = options.AddComponent<VolumeControls>();
        volume.mixer = new AudioMixer("MusicMixer");
        volume.effectsMixer = new AudioMixer("EffectsMixer");
        options.AddComponent<LevelNumber>().levelText = Make("LevelText", parent: options).AddComponent<TextMeshProUGUI>();
    }

    public static void Game()
    {
        GameObject player = Make("Player", "Player");
        PlayerController controller = player.AddComponent<PlayerController>();
        player.AddComponent<Rigidbody>();
        Box(player, 1, false);
        controller.gunObject = Make("Gun", parent: player, position: new Vector3(0, 0, 0.5f));
        GunScript gun = controller.gunObject.AddComponent<GunScript>();
        gun.aimGuides = Make("AimGuides", parent: controller.gunObject, position: new Vector3(0, 0, 1));
        // Starts inactive; scripts and children under it get no messages and drop out of Live
        // while it stays so.
        gun.aimGuides.SetActive(false);
        // The bullet template stays inactive. gun.bullet is its Rigidbody, and Instantiate on a
        // component returns the matching component of the clone, so instantiating gun.bullet
        // yields the new bullet's Rigidbody.
        GameObject bullet = Prefab("Bullet");
        gun.bullet = bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Bullet>();
        Box(bullet, 0.2f, true);

        GameObject canvas = Make("Canvas", "Canvas");
        EndScreens end = canvas.AddComponent<EndScreens>();
        end.failureScreen = Make("FailureScreen", parent: canvas);
        end.failureScreenText = Make("FailureText", parent: end.failureScreen).AddComponent<Text>();
        // Both end screens start hidden, which also hides their text children through
        // activeInHierarchy.
        end.failureScreen.SetActive(false);
        end.successScreen = Make("SuccessScreen", parent: canvas);
        end.successScreenText = Make("SuccessText", parent: end.successScreen).AddComponent<Text>();
        end.successScreen.SetActive(false);
        GameObject healthBar = Make("PlayerHealthBar", parent: canvas);
        HealthBar health = healthBar.AddComponent<HealthBar>();
        health.slider = healthBar.AddComponent<Slider>();
        // Runs from red at 0 to green at 1, so Evaluate(0.5) gives (0.5, 0.5, 0, 1).
        health.healthBarGradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0, 1), 0), new GradientColorKey(new Color(0, 1, 0, 1), 1) } };
        health.fill = Make("HealthFill", parent: healthBar).AddComponent<Image>();
        health.healthText = Make("HealthText", parent: healthBar).AddComponent<Text>();
        // Both health bars start inactive, so their scripts get no Update until something
        // activates them.
        healthBar.SetActive(false);
        GameObject enemyBar = Make("EnemyHealthBar", "HealthBar", canvas);
        HealthBarEnemy enemyHealth = enemyBar.AddComponent<HealthBarEnemy>();
        enemyHealth.slider = enemyBar.AddComponent<Slider>();
        enemyHealth.fill = Make("EnemyHealthFill", parent: enemyBar).AddComponent<Image>();
        enemyHealth.healthText = Make("EnemyHealthText", parent: enemyBar).AddComponent<Text>();
        enemyBar.SetActive(false);
        GameObject intro = Make("ControlsIntro", parent: canvas);
        ControlOpacity opacity = intro.AddComponent<ControlOpacity>();
        opacity.controlsImage = intro.AddComponent<Image>();
        opacity.Icolor = new Color(1, 1, 1, 1);
        // Opaque white, and the same white with alpha 0.
        opacity.Invis = new Color(1, 1, 1, 0);

        // FindGameObjectWithTag matches these tags and returns only active objects, so these
        // holders are left active.
        GameStages stages = Make("GameStages", "GameStagesTag").AddComponent<GameStages>();
        stages.playerBody = player;
        stages.playerHealthBar = healthBar;
        stages.enemyHealthBar = enemyBar;
        stages.controlsIntroImage = intro;
        stages.levelNumText = Make("LevelNumText", parent: canvas).AddComponent<Text>();
        stages.killCountText = Make("KillCount", parent: canvas).AddComponent<TextMeshProUGUI>();
        PlayerFunctions functions = Make("PlayerFunctions", "PlayerFunctionsTag").AddComponent<PlayerFunctions>();
        functions.playerBody = player;
        functions.healthBar = health;
        Make("LevelNumber", "LevelsTag").AddComponent<LevelNumber>();
        MusicObject();
        GameObject soundObject = Make("Sounds", "SoundTag");
        Sounds sounds = soundObject.AddComponent<Sounds>();
        sounds.soundPlayer = soundObject.AddComponent<AudioSource>();
        // Every public AudioClip field of Sounds gets a blank half-second clip, while music clips
        // last 60 seconds.
        Clips(sounds, 0.5f);

        EnemyTemplates enemies = Make("EnemyTemplates", "EnemyTemplatesTag").AddComponent<EnemyTemplates>();
        enemies.victim = player.transform;
        // Each enemy template is an inactive prefab with Enemy_Guardian, a NavMeshAgent and a
        // trigger box. The guardian moves at speed 2 with a box of side 1, both bosses at 1.5 with
        // a box of side 2, and each gets one extra script.
        enemies.guardian = Enemy("Guardian", "NormalEnemy", 2f, 1);
        enemies.guardian.AddComponent<AddEnemy>();
        enemies.megaGuardian = Enemy("LevelBoss", "SpecialEnemy", 1.5f, 2);
        enemies.megaGuardian.AddComponent<Enemy_BossGuardian>();
        enemies.endBoss = Enemy("FinalBoss", "SpecialEnemy", 1.5f, 2);
        enemies.endBoss.AddComponent<Enemy_GameBoss>();

        RoomTemplates templates = Make("RoomTemplates", "RoomTemplatesTag").AddComponent<RoomTemplates>();
        templates.segmentFolder = Make("Segments");
        // The entry room gets a spawn point on all four sides.
        templates.entryRoom = Room("EntryRoom", 1, 2, 3, 4);
        // Each listed direction adds a spawn point. RoomBT gets one with openingDirection 1 at (0,
        // 0, 10), and RoomBTL also gets a second one with 4 at (-10, 0, 0). A room given no
        // direction, such as RoomB, has none.
        templates.bottomRooms = new[] { Room("RoomB"), Room("RoomBT", 1), Room("RoomBR", 3), Room("RoomBTL", 1, 4) };
        templates.topRooms = new[] { Room("RoomT"), Room("RoomTB", 2), Room("RoomTL", 4), Room("RoomTBR", 2, 3) };
        templates.leftRooms = new[] { Room("RoomL"), Room("RoomLR", 3), Room("RoomLT", 1), Room("RoomLRB", 3, 2) };
        templates.rightRooms = new[] { Room("RoomR"), Room("RoomRL", 4), Room("RoomRB", 2), Room("RoomRLT", 4, 1) };
        templates.bottomEnd = Room("EndB");
        templates.topEnd = Room("EndT");
        templates.leftEnd = Room("EndL");
        templates.rightEnd = Room("EndR");
        templates.closedRoom = Room("ClosedRoom");
        templates.closedRoom.AddComponent<closedRoom>();
        templates.exitRoom = Room("ExitRoom");
        templates.exitRoom.AddComponent<ExitRoom>();
        // Of the room templates, only the exit room has a collider of its own, a trigger cube of
        // side 2.
        Box(templates.exitRoom, 2, true);

        Camera camera = Make("MainCamera", position: new Vector3(0, 20, 0)).AddComponent<Camera>();
        GameObject floor = Make("Floor", position: new Vector3(0, -0.5f, 0));
        // Layer 8 is the one bit set in the mask given to MousePosition below: 1 << 8 = 256.
        floor.layer = 8;
        floor.AddComponent<Collider>().size = new Vector3(100, 1, 100);
        MousePosition target = Make("MouseTarget", "MouseTargetTag").AddComponent<MousePosition>();
        // mainCamera and layerMask are non-public instance fields, so they are set by reflection.
        // If a name does not match, GetField returns null and SetValue throws, which stops the
        // scene build there.
        typeof(MousePosition).GetField("mainCamera", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, camera);
        typeof(MousePosition).GetField("layerMask", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, (LayerMask)(1 << 8));
    }

    /// <summary>
    /// The position is set before the parent, and the parent setter keeps the world position, so
    /// position is always in world coordinates. For example, the gun made at (0, 0, 0.5) under the
    /// player at the origin stays at (0, 0, 0.5).
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = position;
        obj.transform.parent = parent?.transform;
        return obj;
    }

    // A prefab is an inactive object that the scene keeps as a template.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject obj = Make(name, tag);
        obj.SetActive(false);
        return obj;
    }

    static void Box(GameObject obj, float size, bool trigger)
    {
        Collider collider = obj.AddComponent<Collider>();
        collider.size = new Vector3(size, size, size);
        collider.isTrigger = trigger;
    }

    // Every AudioClip field gets a blank clip named after it.
    static void Clips(object owner, float length)
    {
        // GetFields without flags returns only public fields, so non-public AudioClip fields stay
        // null.
        foreach (FieldInfo field in owner.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(owner, new AudioClip(field.Name, length));
        }
    }

    static void MusicObject()
    {
        GameObject obj = Make("Music", "MusicTag");
        Music music = obj.AddComponent<Music>();
        music.musicPlayer = obj.AddComponent<AudioSource>();
        Clips(music, 60);
    }

    // A room with a spawn point at each door that still leads on, given by the direction it needs.
    static GameObject Room(string name, params int[] directions)
    {
        // The room is an inactive prefab, so its spawn points, as children, count as inactive too
        // until the room is cloned.
        GameObject room = Prefab(name);
        room.AddComponent<AddRoom>();
        foreach (int direction in directions)
        {
            // Rooms are built at the origin, so the local offset is also the world position;
            // direction 3, for example, sits at (10, 0, 0).
            GameObject point = Make("SpawnPoint", "SpawnPointTag", room, doors[direction]);
            point.AddComponent<RoomSpawner>().openingDirection = direction;
            Box(point, 1, true);
        }
        return room;
    }

    static GameObject Enemy(string name, string tag, float speed, float size)
    {
        GameObject enemy = Prefab(name, tag);
        enemy.AddComponent<Enemy_Guardian>();
        enemy.AddComponent<NavMeshAgent>().speed = speed;
        Box(enemy, size, true);
        return enemy;
    }
}
