/*
 * Drives a title screen: panel-switching handlers show one menu object and hide its parent,
 * settings handlers apply a change at once and store it in PlayerPrefs, and Update maps Escape to
 * the matching exit handler. Awake restores the saved settings into the engine, the audio mixers,
 * the camera and the widgets, and captures the display's resolution list. Start then fills the
 * resolution dropdown from that list. The same PlayerPrefs keys are written by the handlers and
 * read back on the next load, so a key renamed in one place must be renamed in the other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;

public class Title_Menu_Manager : MonoBehaviour
{
    /// <summary>
    /// Panel objects swapped in pairs by the Display and Exit handlers; usually one of them is
    /// active at a time.
    /// </summary>
    public GameObject Main_Menu;
    public GameObject Options_Menu;
    public GameObject Custom_KeyBindings_Screen;
    public GameObject Adv_Options_Menu;
    public GameObject Server_Browser;
    public GameObject New_Game;
    public GameObject Load_Game;
    public GameObject loadingscreen;
    public GameObject Credits_Screen;
    public Camera Main_Camera;
    public AudioMixer Mixer_Music;
    public AudioMixer Mixer_SFX;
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
    /// <summary>
    /// Loader-only flags that hold the decoded 0/1 prefs until they are pushed into the toggles at
    /// the end of Player_Prefs_Load.
    /// </summary>
    private bool isFullscreened_prefsload;
    private bool isPost_Processing_prefload;
    private bool isCrosshairVisible;
    public bool isGamecompleted;
    /// <summary>
    /// Captured in Awake; dropdown option i and SetResolution(i) both refer to entry i of this
    /// array.
    /// </summary>
    Resolution[] resolutions;

    private void Awake()
    {
        // Runs before the array is captured, and both finish before Start, which needs the array
        // to build the dropdown.
        Player_Prefs_Load();
        resolutions = Screen.resolutions;
    }

    void Start()
    {
        Resolution_Dropdown.ClearOptions();

        List<string> options = new List<string>();

        int currentResolutionIndex = 0;

        // Builds one "width x height" label per entry; a later entry of the same size overwrites
        // the index, so the last match is selected. Example: with 1280x720 and 1920x1080 on a
        // 1920x1080 screen, index 1 is chosen. With no match, index 0 stays.
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width.ToString() + " x " + resolutions[i].height.ToString();
            options.Add(option);

            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                currentResolutionIndex = i;
            }
        }
        Resolution_Dropdown.AddOptions(options);
        Resolution_Dropdown.value = currentResolutionIndex;
        Resolution_Dropdown.RefreshShownValue();
    }
    private void Player_Prefs_Load()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so this branch runs until "FTL" is
        // stored as 1. Vsync, Fullscreen and the two volume keys get no default here, so they
        // later read as 0.
        if (PlayerPrefs.GetInt("FTL") == 0) //one time use to set up player prefs for the first time its ran
        {
            // The WithoutNotify setters change the widgets without firing their handlers, which
            // would otherwise write prefs again during loading.
            Mouse_Sens_Slider.SetValueWithoutNotify(1f);
            FOV_Slider.SetValueWithoutNotify(60f);
            Post_Processing_Toggle.SetIsOnWithoutNotify(true);
            Crosshair_Toggle.SetIsOnWithoutNotify(true);

            PlayerPrefs.SetFloat("Mouse_Sensitivity", 1f);
            PlayerPrefs.SetFloat("FOVpref", 60f);
            PlayerPrefs.SetInt("Graphics_Quality",3);
            PlayerPrefs.SetInt("Postprocessing", 1);
            PlayerPrefs.SetInt("Crosshair", 1);

            PlayerPrefs.SetInt("FTL",1);
        }
        

        //graphics
        int savedGraphicsQuality = PlayerPrefs.GetInt("Graphics_Quality");
        QualitySettings.SetQualityLevel(savedGraphicsQuality);

        // The stored value is the dropdown index, which Vsync() keeps equal to the vSyncCount it
        // sets for 0, 1 and 2.
        int saved_Vsync = PlayerPrefs.GetInt("Vsync");
        QualitySettings.vSyncCount = saved_Vsync;

        //Windowed Mode prefs
        int fullscreenvalue = PlayerPrefs.GetInt("Fullscreen");

        // A stored value other than 0 or 1 leaves the flag at false.
        if (fullscreenvalue == 0)
        {
            isFullscreened_prefsload = false;
        }
        else if (fullscreenvalue == 1)
        {
            isFullscreened_prefsload = true;
        }

        //Volume prefs
        float savedAudioMusic = PlayerPrefs.GetFloat("Volumeprefmusic");
        // Missing volume keys read as 0, so that value is sent to the mixer's exposed parameter.
        Mixer_Music.SetFloat("volumemusic", savedAudioMusic);

        float savedAudioSFX = PlayerPrefs.GetFloat("Volumeprefsfx");
        Mixer_SFX.SetFloat("volumesfx", savedAudioSFX);

        //Post-Processing prefs
        int Postprocessingvalue = PlayerPrefs.GetInt("Postprocessing");

        // Other stored values leave the camera components as they are, with the flag still false.
        if (Postprocessingvalue == 0)
        {
            Main_Camera.GetComponent<PostProcessLayer>().enabled = false;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = false;
            isPost_Processing_prefload = false;
        }
        else if (Postprocessingvalue == 1)
        {
            Main_Camera.GetComponent<PostProcessLayer>().enabled = true;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = true;
            isPost_Processing_prefload = true;
        }


        //Crosshair state prefs
        int savedCrosshairState = PlayerPrefs.GetInt("Crosshair");

        if (savedCrosshairState == 1)
        {
            isCrosshairVisible = true;
        }
        else if (savedCrosshairState == 0)
        {
            isCrosshairVisible = false;
        }


        //setting previous settings properly after return to menu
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

    //Beginning of Title_Menu_Manager Functions

    public static void Quit_Game()
    { 
        // Application.Quit has no effect in the editor, so the log line is the only visible result
        // there.
        Application.Quit();
        Debug.Log("Quitting!");
    }

    //New_Game
    public void DisplayNewGame()
    {
       New_Game.SetActive(true);
       Main_Menu.SetActive(false);
    }
    public void ExitNewGame()
    {
       New_Game.SetActive(false);
       Main_Menu.SetActive(true);
    }

    //Load_Game
    public void DisplayLoadGame()
    {
        Main_Menu.SetActive(false);
        Load_Game.SetActive(true);
    }
    public void ExitLoadGame()
    {
        Main_Menu.SetActive(true);
        Load_Game.SetActive(false);
    }
    public void DisplaySavedGames()
    {

    }


    //Options Menu
    public void Displayoptions()
    {
        Options_Menu.SetActive(true);
        Main_Menu.SetActive(false);
    }
    public void Exitoptions()
    {
        Options_Menu.SetActive(false);
        Main_Menu.SetActive(true);
    }

    //Advanced Options

    public void ExitAdvOptions()
    {
            Options_Menu.SetActive(true);
            Adv_Options_Menu.SetActive(false);
    }
    public void DisplayAdvOptions()
    {
            Options_Menu.SetActive(false);
            Adv_Options_Menu.SetActive(true);
    }

    //Server Browser
    public void DisplayServerBrowser()
    {
        Server_Browser.SetActive(true);
        Main_Menu.SetActive(false);
    }

    public void ExitServerBrowser()
    {
        Server_Browser.SetActive(false);
        Main_Menu.SetActive(true);
    }

    //credits

    public void DisplayCredits()
    {
        // Credits is opened from and returns to the advanced options panel, not the main menu.
        Adv_Options_Menu.SetActive(false);
        Credits_Screen.SetActive(true);
    }
    public void ExitCredits()
    {
        Adv_Options_Menu.SetActive(true);
        Credits_Screen.SetActive(false);
    }
    //key bindings
    public void DisplayCustomKeyBindingsScreen()
    {
        Custom_KeyBindings_Screen.SetActive(true);
        Options_Menu.SetActive(false);
    }
    public void ExitCustomKeyBindingsScreen()
    {
       Custom_KeyBindings_Screen.SetActive(false); 
       Options_Menu.SetActive(true);
    }

    //links on credits screen
    public void openDCGgamestrellopage()
    { 
        Application.OpenURL("https://trello.com/b/example/project-board");
    }

    public void openDCGgamesyoutubechannel()
    {
        Application.OpenURL("https://www.youtube.com/channel/example-channel");
    }

    public void openDCGgamestwitter()
    { 
        Application.OpenURL("https://twitter.com/example_studio");
    }
    public void openDCGgamesdiscordserver()
    {
        Application.OpenURL("https://discord.gg/example");
    }

    //functions from graphics menu screen
    public void Quality_Dropdown(int qualityindex)
    {
       // The dropdown index is used directly as the quality level and saved under the same key
       // Player_Prefs_Load reads.
       QualitySettings.SetQualityLevel(qualityindex);

       PlayerPrefs.SetInt("Graphics_Quality", qualityindex);
    }
    public void Post_Processing_Toggle_Set(bool postprocessingenabled)
    {
        // Both the layer and the volume on the main camera are switched together; the stored 1 or
        // 0 is what Player_Prefs_Load decodes.
        if (postprocessingenabled == true)
        {
            Main_Camera.GetComponent<PostProcessLayer>().enabled = true;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = true;

            PlayerPrefs.SetInt("Postprocessing",1);
            Debug.Log("Post Processing Enabled...");
        }
        else if (postprocessingenabled == false)
        {
            Main_Camera.GetComponent<PostProcessLayer>().enabled = false;
            Main_Camera.GetComponent<PostProcessVolume>().enabled = false;
          
            PlayerPrefs.SetInt("Postprocessing",0);
            Debug.Log("Post Processing Disabled...");
        }

    }

    public void SetResolution(int resolutionindex)
    {
       // Indexes the array captured in Awake, matching the order Start used for the options; the
       // current fullscreen state is kept.
       Resolution resolution = resolutions[resolutionindex];
       Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public void Vsync(int vsyncindex)
    {
        // Only indexes 0, 1 and 2 change vSyncCount; any index is still saved below.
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

        PlayerPrefs.SetInt("Vsync",vsyncindex);
    }

    //Audio
    public void Volume_Slider_Music(float VolumeSliderMusic)
    {
        // The slider value goes unchanged to the exposed mixer parameter, so the slider's range
        // must suit that parameter.
        Mixer_Music.SetFloat("volumemusic", VolumeSliderMusic);
        PlayerPrefs.SetFloat("Volumeprefmusic",VolumeSliderMusic);
    }

    public void Volume_Slider_SFX(float VolumeSliderSFX)
    {
        Mixer_SFX.SetFloat("volumesfx", VolumeSliderSFX);
        PlayerPrefs.SetFloat("Volumeprefsfx",VolumeSliderSFX);
    }

    //Mouse/View
    //Mouse Sensitivity
    public void Mouse_Sensitivity_Slider(float Mouse_Sens)
    {
        // Stored only; nothing in this class applies the sensitivity.
        PlayerPrefs.SetFloat("Mouse_Sensitivity", Mouse_Sens);
    }
    public void Reset_Mouse_Sens()
    {
        // Resets the slider without firing its handler, then writes the same default
        // Player_Prefs_Load uses on first run.
        Mouse_Sens_Slider.SetValueWithoutNotify(1f);
        PlayerPrefs.SetFloat("Mouse_Sensitivity", 1f);
    }

    //FOV Settings

    public void FOVSlider(float Slider_value)
    {
        // Stored only; this class never changes a camera's field of view.
        PlayerPrefs.SetFloat("FOVpref",Slider_value);
    }

    public void Reset_FOV_Slider()
    {
        // 60 matches the first-run default written in Player_Prefs_Load.
        FOV_Slider.SetValueWithoutNotify(60f);
        PlayerPrefs.SetFloat("FOVpref",60f);
    }

    //Crosshair Setting

    public void CrosshairVisible(bool value)
    {
        // Stored as 1 or 0, the encoding Player_Prefs_Load decodes into isCrosshairVisible.
        if (value == true)
        {
            PlayerPrefs.SetInt("Crosshair", 1);
        }
        else if (value == false)
        {
            PlayerPrefs.SetInt("Crosshair", 0);
        }
    }

    //Windowed Mode

    public void fullscreen(bool isfullscreen)
    { 
        // Applied at once, and saved as 0 or 1 for Player_Prefs_Load to restore into the toggle.
        Screen.fullScreen = isfullscreen;

         if (isfullscreen == false)
         { 
          Debug.Log("Windowed Mode");
          PlayerPrefs.SetInt("Fullscreen",0);
         }
         else if (isfullscreen == true)
         {
          Debug.Log("Fullscreen Mode");
          PlayerPrefs.SetInt("Fullscreen",1);
         }
    }

    //Esc button key bind back on menues
    private void Update()
    {
        // The else-if chain handles one Escape press by closing only the first active panel in
        // this order. For example, with Credits_Screen active and the earlier panels inactive,
        // ExitCredits runs and returns to the advanced options panel.
        if (Input.GetKeyDown(KeyCode.Escape) && Options_Menu.activeInHierarchy)
        {
            Exitoptions();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && New_Game.activeInHierarchy)
        {
            ExitNewGame();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && Load_Game.activeInHierarchy)
        {
            ExitLoadGame();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && Adv_Options_Menu.activeInHierarchy)
        {
            ExitAdvOptions();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && Server_Browser.activeInHierarchy)
        {
            ExitServerBrowser();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && Credits_Screen.activeInHierarchy)
        {
            ExitCredits();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && Custom_KeyBindings_Screen.activeInHierarchy)
        {
            ExitCustomKeyBindingsScreen();
        }
    }
}
