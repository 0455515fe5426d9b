// The two scenes of the build, as their scene files would hold them: the objects, their scripts,
// and the values and references set in the editor.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>
    /// Entry i is the default key of KeyAction i, so W is action 0 and V action 9; Listener makes
    /// one box per entry, box1 to box10.
    /// </summary>
    static readonly KeyCode[] DefaultKeys = { KeyCode.W, KeyCode.S, KeyCode.D, KeyCode.A, KeyCode.LeftShift, KeyCode.E, KeyCode.Q, KeyCode.F, KeyCode.Tab, KeyCode.V };

    /// <summary>
    /// Every loading screen gets this same array.
    /// </summary>
    static readonly string[] Tips =
    {
        "The statue moves only while nobody is looking at it.",
        "It cannot touch you while you watch it.",
        "Look away, and it comes for the place where you stood.",
        "Running burns stamina; once it is spent you cannot run until it has half come back.",
        "Running makes your footsteps come twice as fast.",
        "A rattle in the dark means it is not far.",
        "Escape pauses the game; your settings are in the pause menu too.",
        "Tab opens the inventory; you can still walk while it is open.",
        "Every key can be rebound under Options, Key Bindings.",
    };

    /// <summary>
    /// Index 0 is the title scene that Main loads first; index 1 is the game.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes[0] = Title;
        SceneManager.scenes[1] = Game;
    }

    static void Title()
    {
        var camera = MainCamera(null);
        var menu = Object("Title_Menu_Manager").AddComponent<Title_Menu_Manager>();
        menu.Main_Camera = camera;
        // New_Game is a child of the menu object and the parent of New_Game_Menu_Manager's object,
        // so hiding New_Game takes that manager out of the hierarchy too.
        menu.New_Game = Object("New_Game", menu.gameObject);
        menu.loadingscreen = LoadingScreen(menu.gameObject);
        var newGame = Object("New_Game_Menu_Manager", menu.New_Game).AddComponent<New_Game_Menu_Manager>();
        var initializer = Object("GameInitializer").AddComponent<GameInitializer>();
        // The initializer shares the menu's loading screen and new-game object rather than getting
        // its own.
        initializer.Loading_Screen = menu.loadingscreen;
        initializer.Gamemode_Select = menu.New_Game;

        var statue = Object("SCP173");
        var movement = statue.AddComponent<SCP_173_Title_Movement>();
        movement.SCP173 = statue;
        movement.Spot1 = Spot("Spot1", new Vector3(-4, 0, 6), 30);
        movement.Spot2 = Spot("Spot2", new Vector3(-1, 0, 8), 0);
        movement.Spot3 = Spot("Spot3", new Vector3(2, 0, 7), -20);
        movement.Spot4 = Spot("Spot4", new Vector3(5, 0, 9), -45);
        Listener();
        // Fill runs after Listener and the assignments above, so it leaves those fields alone, and
        // before Hide, whose menu fields are still null until Fill creates them.
        Fill();
        Hide(menu.Options_Menu, menu.Custom_KeyBindings_Screen, menu.Adv_Options_Menu, menu.Server_Browser, menu.New_Game, menu.Load_Game, menu.loadingscreen, menu.Credits_Screen);
        Hide(newGame.Easy_Screen, newGame.Normal_Screen, newGame.Hard_Screen, newGame.Hell_Screen, newGame.Nut_Screen, newGame.Twice_Screen);
    }

    static void Game()
    {
        var player = Object("Player");
        player.tag = "Player";
        // Starts one unit above the floor that CharacterController.Move keeps at y = 0.
        player.transform.position = new Vector3(0, 1, 0);
        var movement = player.AddComponent<Player_Movement>();
        movement.controller = player.AddComponent<CharacterController>();
        movement.footsteps = player.AddComponent<FootstepsSystem>();
        movement.stamina = 600;
        movement.StaminaDrainRate = 60;
        movement.staminaregainrate = 30;
        var status = player.AddComponent<Player_Status>();
        status.player_Movement = movement;

        // The camera is a child of the player, so at 0.5 up it sits at (0, 1.5, 0) and moves and
        // turns with the player.
        var camera = MainCamera(player);
        camera.transform.localPosition = new Vector3(0, 0.5f, 0);
        var look = camera.gameObject.AddComponent<Mouse_Controller>();
        look.playerBody = player.transform;
        camera.gameObject.AddComponent<Animator>();
        camera.gameObject.AddComponent<CameraBobAnimationcontroller>().player_Movement = movement;

        var menu = Object("Pause_Menu_Manager").AddComponent<Pause_Menu_Manager>();
        menu.Player = player;
        menu.Main_Camera = camera;
        menu.Mouse_Control = look;
        menu.Player_HUD = Object("Player_HUD", menu.gameObject);
        menu.Crosshair = Object("Crosshair", menu.Player_HUD);
        menu.loadingscreen = LoadingScreen(menu.gameObject);

        var statue = Object("SCP173");
        // With the camera at (0, 1.5, 0) facing +z before any turning, the statue at (0, 0, 5) is
        // about 17 degrees off the view axis, inside half of the default 60-degree field of view,
        // so it starts seen.
        statue.transform.position = new Vector3(0, 0, 5);
        statue.AddComponent<Renderer>();
        statue.AddComponent<NavMeshAgent>().speed = 5;
        // The trigger has radius 1 and the player's CharacterController the default 0.5, so they
        // touch once their centres are under 1.5 apart.
        var trigger = statue.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 1;
        var ai = statue.AddComponent<SCP_173_AI>();
        ai.player = player;
        statue.AddComponent<SCP173Rattle>();
        var snap = statue.AddComponent<Snap_Attack_Check>();
        snap.AI173 = ai;
        snap.player_Status = status;

        var light = Object("Light");
        light.AddComponent<Light>();
        light.AddComponent<Light_Flicker>();
        var sparks = Object("Sparks");
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<Particle_Flick>();
        Listener();
        Fill();
        // Player_Inventory and the other screens come from Fill; they all start inactive.
        Hide(menu.Pause_Menu, menu.Options_Menu, menu.Custom_KeyBindings_Screen, menu.Adv_Options_Menu, menu.Save_Game, menu.Load_Game, menu.loadingscreen, menu.Credits_Screen, menu.Quit_To_Title_Msg, menu.Player_Inventory);
    }

    /// <summary>
    /// Camera, PostProcessLayer and PostProcessVolume share one object named Main_Camera; the
    /// Camera component is returned.
    /// </summary>
    static Camera MainCamera(GameObject parent)
    {
        var camera = Object("Main_Camera", parent);
        camera.AddComponent<PostProcessLayer>();
        camera.AddComponent<PostProcessVolume>();
        return camera.AddComponent<Camera>();
    }

    /// <summary>
    /// Each call builds a new screen with its own tips child under the given parent.
    /// </summary>
    static GameObject LoadingScreen(GameObject parent)
    {
        var screen = Object("Loading_Screen", parent);
        Object("Loading_Screen_Tips", screen).AddComponent<Loading_Screen_Tips>().Tips = Tips;
        return screen;
    }

    // Each box carries the binding of the action of its number, with its default key.
    static void Listener()
    {
        var listener = Object("Listener").AddComponent<Listener>();
        for (int i = 0; i < DefaultKeys.Length; i++)
        {
            var box = Object("box" + (i + 1), listener.gameObject);
            var binding = box.AddComponent<KeyBinding>();
            // Assumes KeyAction values 0 to 9 follow the order of DefaultKeys.
            binding.keyAction = (KeyAction)i;
            binding.keyCode = DefaultKeys[i];
            // Sets the Listener field named like the box, so Listener needs public fields box1 to
            // box10; a missing one makes GetField return null and SetValue throw.
            typeof(Listener).GetField(box.name).SetValue(listener, box);
        }
    }

    /// <summary>
    /// Yaw turns about the vertical axis, in degrees; spots have no parent.
    /// </summary>
    static GameObject Spot(string name, Vector3 position, float yaw)
    {
        var spot = Object(name);
        spot.transform.position = position;
        spot.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return spot;
    }

    static GameObject Object(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    static void Hide(params GameObject[] gameObjects)
    {
        foreach (var gameObject in gameObjects)
            gameObject.SetActive(false);
    }

    // Gives each script's unset public object fields a new object named after the field, a child
    // of the script's object.
    static void Fill()
    {
        // The ToArray snapshot is needed because Object adds to Engine.objects inside the loop;
        // objects created here are not scanned themselves, so their scripts' fields stay unset.
        foreach (var script in Engine.objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()))
            foreach (var field in script.GetType().GetFields())
            {
                var type = field.FieldType;
                // Fields already set, such as the menu's camera and loading screen above, are
                // kept.
                if (field.GetValue(script) != null)
                    continue;
                if (type == typeof(GameObject))
                    field.SetValue(script, Object(field.Name, script.gameObject));
                else if (typeof(Component).IsAssignableFrom(type))
                    field.SetValue(script, Object(field.Name, script.gameObject).AddComponent(type));
                else if (type == typeof(AudioMixer))
                    field.SetValue(script, new AudioMixer());
            }
    }
}
