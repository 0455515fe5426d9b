using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Pause menu controller: applies saved PlayerPrefs to the camera, mixers and settings widgets on
/// Awake, writes each setting back as its control changes, and switches which menu screen is
/// active.
/// </summary>
public class Pause_Menu_Manager : MonoBehaviour
{
    // Settings UI
    public GameObject Pause_Menu;
    public GameObject Options_Menu;
    public GameObject Custom_KeyBindings_Screen;
    public GameObject Adv_Options_Menu;
    public GameObject Save_Game;
    public GameObject Load_Game;
    public GameObject loadingscreen;
    public GameObject Credits_Screen;
    public GameObject Quit_To_Title_Msg;
    // Game Objects
    public GameObject Player;
    public GameObject Player_HUD;
    public GameObject Player_Inventory;
    // Important Game Object Reference
    public Camera Main_Camera;
    public Mouse_Controller Mouse_Control;
    public AudioMixer Mixer_Music;
    public AudioMixer Mixer_SFX;
    // Player Settings interfaces
    // Graphics Dropdown
    public TMP_Dropdown Graphics_Drop_Down;
    public TMP_Dropdown Vsync_Dropdown;
    public TMP_Dropdown Resolution_Dropdown;
    public Toggle Fullscreen;
    public Toggle Post_Processing_Toggle;
    public Toggle Crosshair_Toggle;
    public Slider Mouse_Sens_Slider;
    public Slider FOV_Slider;
    public Slider Volumeslidermusic;
    public Slider Volumeslidersfx;
    public Slider Loading_Bar;
    // Crosshair
    public GameObject Crosshair;
    // Fullscreen
    private bool isFullscreened_prefsload;

    // Post Processing
    private bool isPost_Processing_prefload;

    // Crosshair
    private bool isCrosshairVisible;

    // Game Data
    // Is Game Completed
    public bool isGamecompleted;
    Resolution[] resolutions;

    /// <summary>
    /// Prefs load here rather than in Start so the widgets already show saved values before any
    /// other Start runs; the resolutions array is filled afterwards, so Player_Prefs_Load must not
    /// read it.
    /// </summary>
    private void Awake()
    {
        Player_Prefs_Load();
        resolutions = Screen.resolutions;
    }
    private void Start()
    {
        // Fills the resolution dropdown from Screen.resolutions; the option index equals the array
        // index, which SetResolution relies on.
        Resolution_Dropdown.ClearOptions();

        List<string> options = new List<string>();

        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width.ToString() + " x " + resolutions[i].height.ToString();
            options.Add(option);

            // If no entry matches the current screen size, the dropdown stays at index 0 without
            // changing the real resolution.
            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                currentResolutionIndex = i;
            }
        }

        Resolution_Dropdown.AddOptions(options);
        Resolution_Dropdown.value = currentResolutionIndex;
        Resolution_Dropdown.RefreshShownValue();
    }
    /// Loads All Player preferences
    void Player_Prefs_Load()
    {
        // Sets several keys to presets if FTL is 0, or if key pair 'FTL' isn't set, which could be the first time the game is launched on the user's machine
        if (PlayerPrefs.GetInt("FTL") == 0)
        {
            // First-launch defaults go to both the live objects and the prefs, so the reads below
            // return these values instead of PlayerPrefs' zero defaults (a zero FOV or
            // sensitivity).
            Mouse_Control.mouseSensitivity = 1f;
            Main_Camera.fieldOfView = 60f;
            // The WithoutNotify setters update widgets without firing their change callbacks, so
            // loading never writes prefs back or logs.
            Mouse_Sens_Slider.SetValueWithoutNotify(1f);
            FOV_Slider.SetValueWithoutNotify(60);
            Post_Processing_Toggle.SetIsOnWithoutNotify(true);
            Crosshair_Toggle.SetIsOnWithoutNotify(true);
            PlayerPrefs.SetFloat("Mouse_Sensitivity", 1f);
            PlayerPrefs.SetFloat("FOVpref", 60f);
            PlayerPrefs.SetInt("Graphics_Quality", 3);
            PlayerPrefs.SetInt("Postprocessing", 1);
            PlayerPrefs.SetInt("Crosshair", 1);
            // Setting FTL to 1 makes this block run once per machine; deleting the key restores
            // the defaults.
            PlayerPrefs.SetInt("FTL", 1);
        }

        // Loads Graphics Preset
        int graphics_index = PlayerPrefs.GetInt("Graphics_Quality");
        QualitySettings.SetQualityLevel(graphics_index);
        // Loads VSync Preference
        int vsync_index = PlayerPrefs.GetInt("Vsync");
        // Vsync has no first-launch default, so it reads 0 (off) until the player picks a value.
        QualitySettings.vSyncCount = vsync_index;
        // Loads Fullscreen Value
        int Fullscreen_Pref = PlayerPrefs.GetInt("Fullscreen");
        // Any value other than 0 or 1 leaves the field at its default false.
        if (Fullscreen_Pref == 0)
        {
            isFullscreened_prefsload = false;
        }
        else if (Fullscreen_Pref == 1)
        {
            isFullscreened_prefsload = true;
        }
        // Loads master volume values from prefs
        float volumeprefmusic = PlayerPrefs.GetFloat("Volumeprefmusic");
        Mixer_Music.SetFloat("volumemusic", volumeprefmusic);
        float volumeprefsfx = PlayerPrefs.GetFloat("Volumeprefsfx");
        Mixer_SFX.SetFloat("volumesfx", volumeprefsfx);
        // Loads Post Processing Value
        int Postpro_Pref = PlayerPrefs.GetInt("Postprocessing");
        // Values other than 0 or 1 leave the camera's post-processing components as they are and
        // the toggle off.
        if (Postpro_Pref == 0)
        {
            // Disables Post Processing
            Main_Camera.GetComponent<PostProcessLayer>().enabled = false;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = false;
            isPost_Processing_prefload = false;
        }
        else if (Postpro_Pref == 1)
        {
            // Enables Post Processing
            Main_Camera.GetComponent<PostProcessLayer>().enabled = true;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = true;
            isPost_Processing_prefload = true;
        }
        // Loads Crosshair value
        int Crosshair_Pref = PlayerPrefs.GetInt("Crosshair");
        if (Crosshair_Pref == 1)
        {
            isCrosshairVisible = true;
        }
        else if (Crosshair_Pref == 0)
        {
            isCrosshairVisible = false;
        }
        // Mouse Sensitivity & FOV Preference Setting
        Mouse_Control.mouseSensitivity = PlayerPrefs.GetFloat("Mouse_Sensitivity");
        Main_Camera.fieldOfView = PlayerPrefs.GetFloat("FOVpref");
        // Crosshair
        Crosshair.SetActive(isCrosshairVisible);
        // Settings Menu interface
        Volumeslidermusic.SetValueWithoutNotify(PlayerPrefs.GetFloat("Volumeprefmusic"));
        Volumeslidersfx.SetValueWithoutNotify(PlayerPrefs.GetFloat("Volumeprefsfx"));
        Graphics_Drop_Down.SetValueWithoutNotify(PlayerPrefs.GetInt("Graphics_Quality"));
        Vsync_Dropdown.SetValueWithoutNotify(PlayerPrefs.GetInt("Vsync"));
        Fullscreen.SetIsOnWithoutNotify(isFullscreened_prefsload);
        Post_Processing_Toggle.SetIsOnWithoutNotify(isPost_Processing_prefload);
        Crosshair_Toggle.SetIsOnWithoutNotify(isCrosshairVisible);
        Mouse_Sens_Slider.SetValueWithoutNotify(PlayerPrefs.GetFloat("Mouse_Sensitivity"));
        FOV_Slider.SetValueWithoutNotify(PlayerPrefs.GetFloat("FOVpref"));
    }

    /// <summary>
    /// Static so it can be called without an instance; the log line can still run because Quit does
    /// not return at once, and it does nothing in the editor.
    /// </summary>
    public static void Quit_Game()
    {
        // confirms game exit via debug log, and quits application
        Application.Quit();
        Debug.Log("Quitting!");
    }

    // Display Load Game
    public void DisplayLoadGame()
    {
        // pause menu Invisible, Load Game visible
        Pause_Menu.SetActive(false);
        Load_Game.SetActive(true);
    }

    // Exit Load Game
    public void ExitLoadGame()
    {
        // pause menu visible, Load Game Invisible
        Pause_Menu.SetActive(true);
        Load_Game.SetActive(false);
    }

    /// <summary>
    /// Empty handler, kept so a UI event can point to it.
    /// </summary>
    public void DisplaySavedGames() { }
    public void Displayoptions()
    {
        // Activates Options menu, Disables Pause Menu
        Options_Menu.SetActive(true);
        Pause_Menu.SetActive(false);
    }

    // Savegame Msg
    public void DisplaySavegameMsg()
    {
        // Disable Pause Menu, display Savegame_msg
        Save_Game.SetActive(true);
        Pause_Menu.SetActive(false);
    }
    public void ExitSavegameMsg()
    {
        // Disable savegame_msg, display Pause Menu
        Save_Game.SetActive(false);
        Pause_Menu.SetActive(true);
    }

    // Exit Options
    public void Exitoptions()
    {
        // Deactivates Options Menu, Activates Pause Menu
        Options_Menu.SetActive(false);
        Pause_Menu.SetActive(true);
    }
    // Go Back to Options
    public void ExitAdvOptions()
    {
        // Deactivates Adv_Options_Menu, Activates Options menu
        Options_Menu.SetActive(true);
        Adv_Options_Menu.SetActive(false);
    }
    // Go to Advanced Options Function
    public void DisplayAdvOptions()
    {
        // Deactivates Options Menu, Activates Adv_Options_Menu
        Options_Menu.SetActive(false);
        Adv_Options_Menu.SetActive(true);
    }

    // Display Credits
    public void DisplayCredits()
    {
        // Disables Advanced Options Menu, Enables Credits Screen
        Adv_Options_Menu.SetActive(false);
        Credits_Screen.SetActive(true);
    }

    // Exit Credits
    public void ExitCredits()
    {
        // Disables Credits Screen, Enabled Adv Options Menu
        Adv_Options_Menu.SetActive(true);
        Credits_Screen.SetActive(false);
    }

    // Opens Confirmation Display to Exit to title screen
    public void ExitToTitleScreen()
    {
        // deactivates pause_menu, activates Quit to Title Screen Prompt
        Pause_Menu.SetActive(false);
        Quit_To_Title_Msg.SetActive(true);
    }
    // Actually Exits to title screen
    public void ActuallyExitToTitleScreen()
    {
        // Returns to title screen (index 0)
        Levelloader(0);
    }
    public void DoNotExitToTitleScreen()
    {
        Quit_To_Title_Msg.SetActive(false);
        Pause_Menu.SetActive(true);
    }

    // Calls pause menu, and disables player controls
    public void Pause()
    {
        // disables movement + mouse movement + enables cursor + stops animate/motion of player
        Player_HUD.SetActive(false);
        // Pausing turns off movement, mouse look and the camera Animator and frees the cursor;
        // Resume reverses each step, so both lists must change together.
        Pause_Menu.SetActive(true);
        Player.GetComponent<Player_Movement>().enabled = false;
        Main_Camera.GetComponent<Mouse_Controller>().enabled = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Main_Camera.GetComponent<Animator>().enabled = false;
    }

    // Resumes game
    public void Resume()
    {
        // Enables Movement + Mouse Movement + Cursor + Animate/Motion
        Pause_Menu.SetActive(false);
        Player_HUD.SetActive(true);
        Player.GetComponent<Player_Movement>().enabled = true;
        Main_Camera.GetComponent<Mouse_Controller>().enabled = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Main_Camera.GetComponent<Animator>().enabled = true;
    }

    // Go to Custom KeyBindings Screen
    public void DisplayCustomKeyBindingsScreen()
    {
        Custom_KeyBindings_Screen.SetActive(true);
        Options_Menu.SetActive(false);
    }
    // Exit to Options
    public void ExitCustomKeyBindingsScreen()
    {
        Custom_KeyBindings_Screen.SetActive(false);
        Options_Menu.SetActive(true);
    }
    // Display Inventory
    public void DisplayInventory()
    {
        // The inventory only stops mouse look; player movement keeps running.
        Player_Inventory.SetActive(true);
        Player_HUD.SetActive(false);
        Main_Camera.GetComponent<Mouse_Controller>().enabled = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
    // Exit Inventory
    public void ExitInventory()
    {
        Player_Inventory.SetActive(false);
        Player_HUD.SetActive(true);
        Main_Camera.GetComponent<Mouse_Controller>().enabled = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Trello Page
    public void openDCGgamestrellopage()
    {
        Application.OpenURL("https://trello.com/b/example-board");
    }

    // Youtube
    public void openDCGgamesyoutubechannel()
    {
        Application.OpenURL("https://www.youtube.com/channel/example-channel");
    }

    // Twitter
    public void openDCGgamestwitter()
    {
        Application.OpenURL("https://twitter.com/example_studio");
    }

    // Discord
    public void openDCGgamesdiscordserver()
    {
        Application.OpenURL("https://discord.gg/example-invite");
    }

    // Quality Dropdown function
    public void Quality_Dropdown(int qualityindex)
    {
        // The dropdown index is passed straight in as the quality level, so its options must
        // follow the order of the project quality levels.
        QualitySettings.SetQualityLevel(qualityindex);
        PlayerPrefs.SetInt("Graphics_Quality", qualityindex); // save preference
    }

    // Enable/Disables Post Processing based on Value
    public void Post_Processing_Toggle_Set(bool postprocessingenabled)
    {
        if (postprocessingenabled)
        {
            Main_Camera.GetComponent<PostProcessLayer>().enabled = true;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = true;
            PlayerPrefs.SetInt("Postprocessing", 1); // saves player prefs
            Debug.Log("Post Processing Enabled...");
        }

        else if (postprocessingenabled == false)
        {
            Main_Camera.GetComponent<PostProcessLayer>().enabled = false;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = false;
            PlayerPrefs.SetInt("Postprocessing", 0); // saves player prefs
            Debug.Log("Post Processing Disabled...");
        }
    }

    // Function for setting Resolution
    public void SetResolution(int resolutionindex)
    {
        // Indexes the array built in Start; the dropdown must list Screen.resolutions in the same
        // order.
        Resolution resolution = resolutions[resolutionindex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    // Function for Vsync Settings
    public void Vsync(int vsyncindex)
    {
        // Only 0, 1 and 2 change vSyncCount, but any index is still saved and reapplied on the
        // next load.
        if (vsyncindex == 0)
        {
            QualitySettings.vSyncCount = 0;
        }
        else if (vsyncindex == 1)
        {
            QualitySettings.vSyncCount = 1;
        }
        else if (vsyncindex == 2)
        {
            QualitySettings.vSyncCount = 2;
        }
        PlayerPrefs.SetInt("Vsync", vsyncindex); // save vsync preference
    }

    // Volume Slider Settings Function
    public void Volume_Slider_Music(float VolumeSliderMusic)
    {
        // The slider value goes straight to the mixer parameter, so the slider range must fit that
        // parameter's units.
        Mixer_Music.SetFloat("volumemusic", VolumeSliderMusic);
        PlayerPrefs.SetFloat("Volumeprefmusic", VolumeSliderMusic);
    }

    // Volume SLider Settings Function
    public void Volume_Slider_SFX(float VolumeSliderSFX)
    {
        Mixer_SFX.SetFloat("volumesfx", VolumeSliderSFX);
        PlayerPrefs.SetFloat("Volumeprefsfx", VolumeSliderSFX);
    }

    // Mouse Sensitivity Slider Settings Function
    public void Mouse_Sensitivity_Slider(float Mouse_Sens)
    {
        Mouse_Control.mouseSensitivity = Mouse_Sens;
        PlayerPrefs.SetFloat("Mouse_Sensitivity", Mouse_Sens);
    }
    // Reset Mouse Sensitivity Function
    public void Reset_Mouse_Sens()
    {
        Mouse_Control.mouseSensitivity = 1f;
        Mouse_Sens_Slider.SetValueWithoutNotify(1f);
        PlayerPrefs.SetFloat("Mouse_Sensitivity", 1f);
    }

    // FOV Slider Settings Function
    public void FOVSlider(float Slider_value)
    {
        Main_Camera.fieldOfView = Slider_value;
        PlayerPrefs.SetFloat("FOVpref", Slider_value);
    }


    // Reset FOV Slider Function
    public void Reset_FOV_Slider()
    {
        Main_Camera.fieldOfView = 60f;
        FOV_Slider.SetValueWithoutNotify(60f);
        PlayerPrefs.SetFloat("FOVpref", 60f);
    }


    // Toggles Crosshair Visibility
    public void CrosshairVisible(bool value)
    {
        Crosshair.SetActive(value);
        if (value == true)
        {
            PlayerPrefs.SetInt("Crosshair", 1);
        }

        else if (value == false)
        {
            PlayerPrefs.SetInt("Crosshair", 0);
        }
    }

    // Fullscreen Toggle Function
    public void fullscreen(bool isfullscreen)
    {
        Screen.fullScreen = isfullscreen; // Runs built in Unity function to enable/disable fullscreen
        if (isfullscreen == false)
        {
            Debug.Log("Windowed Mode");
            PlayerPrefs.SetInt("Fullscreen", 0);
        }
        else
        {
            Debug.Log("Fullscreen Mode");
            PlayerPrefs.SetInt("Fullscreen", 1);
        }
    }

    // LOADING SCREEN FUNCTIONS
    public void Levelloader(int sceneindex)
    {
        StartCoroutine(Loadasync(sceneindex));
        Debug.Log("Loading Scene of index " + sceneindex);
    }

    /// <summary>
    /// Starts the load before the loading screen is shown; the screen and bar live in this scene,
    /// so they last only until the new scene takes over.
    /// </summary>
    IEnumerator Loadasync(int sceneindex)
    {
        // Level loader function, takes the given level and loads it in the background for asynchronized loading
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneindex);
        loadingscreen.SetActive(true);
        Quit_To_Title_Msg.SetActive(false);


        while (!operation.isDone)
        {
            // Unity reports progress only up to 0.9 until activation, so dividing by 0.9 maps it
            // to 0..1; for example 0.45 shows as 0.5.
            float loadingprogress = Mathf.Clamp01(operation.progress / 0.9f);
            Loading_Bar.value = loadingprogress;
            yield return null;
        }
    }

    // Runs every Update, checks for input related to opening/closing menus OR trigger pause calls
    void Update()
    {
        // reads escape key to pause the game and activate pause menu
        if (Input.GetKeyDown(KeyCode.Escape) == true && Options_Menu.activeInHierarchy)
        {
            Exitoptions();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) == true && Load_Game.activeInHierarchy) // Load Game Page
        {
            ExitLoadGame();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) == true && Adv_Options_Menu.activeInHierarchy)
        {
            ExitAdvOptions();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) == true && Credits_Screen.activeInHierarchy)
        {
            ExitCredits();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) == true && Custom_KeyBindings_Screen.activeInHierarchy)
        {
            ExitCustomKeyBindingsScreen();
        }
        // A game that is already paused (the save message or the quit prompt open) is not paused
        // again over it.
        else if (Input.GetKeyDown(KeyCode.Escape) == true && Pause_Menu.activeInHierarchy == false && Player.GetComponent<Player_Movement>().enabled == true)
        {
            Pause();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) == true && Pause_Menu.activeInHierarchy == true)
        {
            Resume();
        }

        // Checks for if KeyBindingsManager's "Inventory" button is pressed, while the game is not
        // paused, so the inventory never frees or locks the cursor under the pause menu
        if (KeyBindingManager.GetKeyDown(KeyAction.inventory) == true && Player_Inventory.activeInHierarchy == false && Player.GetComponent<Player_Movement>().enabled == true)
        {
            DisplayInventory();
        }
        else if (KeyBindingManager.GetKeyDown(KeyAction.inventory) == true && Player_Inventory.activeInHierarchy == true && Player.GetComponent<Player_Movement>().enabled == true)
        {
            ExitInventory();
        }
    }
}
