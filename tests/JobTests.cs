/*
 * Drives the game's scenes in-process through Program.Execute commands and checks, one job per
 * test, what the scripts show, save and print. The constructor resets the shared static state: the
 * prefs file, the key map, the console capture and the scene table. It then loads scene 0, so
 * every test starts at the title, and because that state is static the assembly turns off parallel
 * runs. The helpers capture console output per action, look objects up by name and count whole
 * matching lines, since every outward effect prints as a "[kind] what" line. One test instead
 * starts the program as a child process to check prefs across launches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, then the rules they rest on. Each starts from a fresh machine (no saved prefs,
/// an empty key map) at the title, and drives the example's scenes with its typed commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything printed during the test; Printed slices off only what one action added,
    /// so earlier output never leaks into a later check.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Every test shares this temp prefs file; DeleteAll then empties both the cached
        // dictionary and the file, so no setting from an earlier test survives.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "unity-playerprefs-tests"));
        PlayerPrefs.DeleteAll();
        KeyBindingManager.keyDict.Clear();
        // Redirected before the title loads, so the scene's own start-up lines land in output too.
        Console.SetOut(output);
        Scenes.Register();
        // LoadScene indexes the scene table directly, so Register must come first or the lookup
        // throws KeyNotFoundException.
        SceneManager.LoadScene(0);
    }

    // What the action printed.
    string Printed(Action action)
    {
        // Marks the buffer's length, runs the action and returns only the text appended after the
        // mark; for example, with 120 characters before and 30 written, it returns characters 120
        // to 149.
        int start = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// Runs the commands in order and returns all they printed as one string.
    /// </summary>
    string Do(params string[] commands) => Printed(() => Array.ForEach(commands, Program.Execute));
    /// <summary>
    /// The wait lets the asynchronous load finish, since progress takes three steps of 0.3 to reach
    /// 0.9 and a fourth to swap in scene 1.
    /// </summary>
    string NewGame() => Do("GameInitializer.Input_Field_Game_Name Test", "GameInitializer.Initialize_Normal_Game", "wait 0.1");
    /// <summary>
    /// Yields null for an absent name, which the Assert.Null checks rely on; Get and Shown
    /// dereference the result, so on an absent name they throw instead.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static bool Shown(string name) => Find(name).activeInHierarchy;
    /// <summary>
    /// The pattern is anchored at both ends in Multiline mode, so only whole printed lines count:
    /// "Footstep" matches the line "[sound] Footstep" but not "[sound] Footsteps".
    /// </summary>
    static int Count(string printed, string pattern) => Regex.Matches(printed, "^" + pattern + "$", RegexOptions.Multiline).Count;

    [Fact]
    public void TitleMenuScreensOpenAndEscapeClosesOneLevelAtATime()
    {
        // Each screen opened from the main menu must hide it, and one Escape must bring it back.
        foreach (var (open, screen) in new[] { ("DisplayNewGame", "New_Game"), ("DisplayLoadGame", "Load_Game"), ("DisplayServerBrowser", "Server_Browser") })
        {
            Do("Title_Menu_Manager." + open);
            Assert.True(Shown(screen) && !Shown("Main_Menu"));
            Do("key Escape");
            Assert.True(!Shown(screen) && Shown("Main_Menu"));
        }
        // Options, Advanced and Credits stack three levels deep; the Escapes below must unwind
        // them in reverse, one level per press.
        Do("Title_Menu_Manager.Displayoptions", "Title_Menu_Manager.DisplayAdvOptions", "Title_Menu_Manager.DisplayCredits");
        Assert.True(Shown("Credits_Screen") && !Shown("Adv_Options_Menu") && !Shown("Main_Menu"));
        Do("key Escape");
        Assert.True(Shown("Adv_Options_Menu") && !Shown("Credits_Screen"));
        Do("key Escape");
        Assert.True(Shown("Options_Menu") && !Shown("Adv_Options_Menu"));
        Do("Title_Menu_Manager.DisplayCustomKeyBindingsScreen");
        Assert.True(Shown("Custom_KeyBindings_Screen") && !Shown("Options_Menu"));
        Do("key Escape");
        Assert.True(Shown("Options_Menu") && !Shown("Custom_KeyBindings_Screen"));
        Do("key Escape");
        Assert.True(Shown("Main_Menu") && !Shown("Options_Menu"));
    }

    [Fact]
    public void TitleSettingsStartAtTheirDefaultsAndEachIsAppliedAndSaved()
    {
        // On a fresh start at the title, FTL is 1 and the controls show their defaults: FOV 60,
        // sensitivity 1, crosshair and post-processing on, graphics option 3.
        Assert.Equal(1, PlayerPrefs.GetInt("FTL"));
        Assert.Equal((60, 1), (Get<Slider>("FOV_Slider").value, Get<Slider>("Mouse_Sens_Slider").value));
        Assert.True(Get<Toggle>("Crosshair_Toggle").isOn && Get<Toggle>("Post_Processing_Toggle").isOn);
        Assert.Equal(3, Get<TMP_Dropdown>("Graphics_Drop_Down").value);
        // The caption is checked only after a 0.1 s wait; its expected text is the stub screen's
        // starting 1920 x 1080.
        Do("wait 0.1");
        Assert.Equal("1920 x 1080", Get<TMP_Dropdown>("Resolution_Dropdown").captionText);

        // Resolution option 0 is expected to be the stub's first mode, 1280 x 720; each setting
        // must both print its effect and be saved.
        string printed = Do("Title_Menu_Manager.Quality_Dropdown 1", "Title_Menu_Manager.Vsync 2", "Title_Menu_Manager.SetResolution 0",
            "Title_Menu_Manager.fullscreen false", "Title_Menu_Manager.Post_Processing_Toggle_Set false", "Title_Menu_Manager.Volume_Slider_Music -20",
            "Title_Menu_Manager.Volume_Slider_SFX -10", "Title_Menu_Manager.Mouse_Sensitivity_Slider 2.5", "Title_Menu_Manager.FOVSlider 90",
            "Title_Menu_Manager.CrosshairVisible false");
        foreach (var effect in new[] { "[quality] level 1", "[vsync] 2", "[screen] 1280 x 720", "[screen] fullscreen False", "[mixer] volumemusic = -20", "[mixer] volumesfx = -10" })
            Assert.Contains(effect, printed);
        Assert.False(Get<PostProcessLayer>("Main_Camera").enabled || Get<PostProcessVolume>("Main_Camera").enabled);
        // Switches are saved as ints, so turning fullscreen, post-processing and crosshair off
        // stores 0 for each.
        Assert.Equal((1, 2, 0, 0, 0), (PlayerPrefs.GetInt("Graphics_Quality"), PlayerPrefs.GetInt("Vsync"), PlayerPrefs.GetInt("Fullscreen"), PlayerPrefs.GetInt("Postprocessing"), PlayerPrefs.GetInt("Crosshair")));
        Assert.Equal((-20, -10, 2.5f, 90), (PlayerPrefs.GetFloat("Volumeprefmusic"), PlayerPrefs.GetFloat("Volumeprefsfx"), PlayerPrefs.GetFloat("Mouse_Sensitivity"), PlayerPrefs.GetFloat("FOVpref")));

        // The reset buttons must restore sensitivity 1 and FOV 60 on the sliders and in prefs
        // alike.
        Do("Title_Menu_Manager.Reset_Mouse_Sens", "Title_Menu_Manager.Reset_FOV_Slider");
        Assert.Equal((1, 60), (Get<Slider>("Mouse_Sens_Slider").value, Get<Slider>("FOV_Slider").value));
        Assert.Equal((1, 60), (PlayerPrefs.GetFloat("Mouse_Sensitivity"), PlayerPrefs.GetFloat("FOVpref")));
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsOnceAndALaterStartRestoresTheSettings()
    {
        // A separate prefs file, deleted first, so the first child process starts as a fresh
        // install.
        string prefs = Path.Combine(Path.GetTempPath(), "unity-playerprefs-start");
        File.Delete(prefs);
        string first = Start(prefs, "show FOV_Slider", "Title_Menu_Manager.FOVSlider 90", "Title_Menu_Manager.Volume_Slider_Music -20",
            "Title_Menu_Manager.fullscreen false", "Title_Menu_Manager.Quit_Game", "show FOV_Slider");
        // Exactly one line at 60 and none at 90: the show after setting 90 and Quit_Game must not
        // print the slider at 90.
        Assert.Equal(1, Count(first, @"  Slider: value 60, enabled True"));
        Assert.Equal(0, Count(first, @"  Slider: value 90, enabled True"));

        // A second launch on the same file must apply the saved music volume to the mixer at start
        // and show FOV 90, music -20 and fullscreen off.
        string later = Start(prefs, "show FOV_Slider", "show Volumeslidermusic", "show Fullscreen");
        Assert.Contains("[mixer] volumemusic = -20", later);
        Assert.Equal(1, Count(later, @"  Slider: value 90, enabled True"));
        Assert.Equal(1, Count(later, @"  Slider: value -20, enabled True"));
        Assert.Equal(1, Count(later, @"  Toggle: isOn False, enabled True"));
    }

    // Runs the example as its own program, saving its prefs in the given file.
    static string Start(string prefs, params string[] commands)
    {
        // Runs the test assembly's own Program under dotnet with the commands as stdin lines;
        // closing stdin ends the input, and stdout is read to the end before WaitForExit so a full
        // pipe cannot stall the child.
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        // This is the variable PlayerPrefs reads its path from, so both launches share this file
        // instead of the tests' temp file.
        start.Environment["UNITY_PLAYERPREFS"] = prefs;
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        string printed = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return printed;
    }

    [Fact]
    public void CreditsLinksOpenAndQuitGameQuitsInBothMenus()
    {
        // The four links and Quit_Game are called once in each menu; NewGame in between moves to
        // the game scene, where the pause menu's versions live.
        string[] links = { "openDCGgamestrellopage", "openDCGgamesyoutubechannel", "openDCGgamestwitter", "openDCGgamesdiscordserver", "Quit_Game" };
        string title = Do(links.Select(link => "Title_Menu_Manager." + link).ToArray());
        NewGame();
        string pause = Do(links.Select(link => "Pause_Menu_Manager." + link).ToArray());
        foreach (var printed in new[] { title, pause })
        {
            // Each site must be opened exactly once per menu, as an https address with a path
            // after the host.
            foreach (var site in new[] { "trello.com", "www.youtube.com", "twitter.com", "discord.gg" })
                Assert.Equal(1, Count(printed, @"\[url\] https://" + Regex.Escape(site) + "/.+"));
            // The quit effect line must come directly before a Quitting! line.
            Assert.Contains("[quit] the application quits\nQuitting!", printed);
        }
    }

    [Fact]
    public void NewGameNeedsANameThenAnyModeLoadsTheGameBehindTheLoadingBar()
    {
        // The mode buttons switch the description; only one of the three screens may show at a
        // time.
        Do("Title_Menu_Manager.DisplayNewGame", "New_Game_Menu_Manager.Hard_Button_Press");
        Assert.True(Shown("Hard_Screen") && !Shown("Easy_Screen") && !Shown("Twice_Screen"));
        Do("New_Game_Menu_Manager.TAS_Button_Press");
        Assert.True(Shown("Twice_Screen") && !Shown("Hard_Screen"));

        // Without a name, starting a game must do nothing: no scene line, and New_Game stays up
        // even after a second.
        string unnamed = Do("GameInitializer.Initialize_Hard_Game", "wait 1");
        Assert.DoesNotContain("[scene]", unnamed);
        Assert.True(Shown("New_Game") && !Shown("Loading_Screen"));

        Do("GameInitializer.Input_Field_Game_Name Night shift", "GameInitializer.Initialize_TAS_Game");
        Assert.True(Shown("Loading_Screen") && !Shown("New_Game"));
        // Straight after the call, with no wait, the bar must already read between 0.1 and 0.9.
        Assert.InRange(Get<Slider>("Loading_Bar").value, 0.1f, 0.9f);
        // The next 0.1 s finishes loading scene 1, which replaces the title: the player exists and
        // the title manager is gone.
        Assert.Contains("[scene] 1 loaded", Do("wait 0.1"));
        Assert.NotNull(Find("Player"));
        Assert.Null(Find("Title_Menu_Manager"));
    }

    [Fact]
    public void LoadingTipsChangeEveryFiveSeconds()
    {
        Do("Loading_Screen.SetActive true");
        var tips = Get<Loading_Screen_Tips>("Loading_Screen_Tips").Tips;
        var box = Get<TMP_Text>("Tips_Box");
        string shown = box.text;
        int changes = 0, since = 0;
        // One simulated minute at 60 frames a second; since counts frames from the last change, so
        // each tip must last at least 300 frames (5 s) and come from the first nine.
        for (int frame = 0; frame < 60 * 60; frame++, since++)
        {
            Engine.Frame();
            if (box.text == shown)
                continue;
            Assert.True(since >= 5 * 60, "a tip changed after " + since + " frames");
            Assert.Contains(box.text, tips.Take(9));
            (shown, since) = (box.text, 0);
            changes++;
        }
        Assert.True(changes >= 5);
    }

    [Fact]
    public void TitleStatueJumpsBetweenItsSpotsWithARattleAndStaysPutOnAZero()
    {
        // Runs up to an hour of frames and stops once five distinct rolls have been seen.
        var movement = Get<SCP_173_Title_Movement>("SCP173");
        var statue = Find("SCP173").transform;
        var rolls = new HashSet<float>();
        for (int frame = 0; frame < 60 * 60 * 60 && rolls.Count < 5; frame++)
        {
            // A round shows as timedelay changing across a frame; the pose is saved beforehand so
            // a roll of 0 can be checked as no move.
            var (position, rotation, round) = (statue.position, statue.rotation, movement.timedelay);
            string printed = Printed(Engine.Frame);
            if (movement.timedelay == round)
                continue;
            rolls.Add(movement.rand);
            // A nonzero roll n must put the statue exactly on object Spotn's position and rotation
            // with one Rattle; a roll of 0 keeps the old pose and plays none.
            var spot = movement.rand == 0 ? null : Find("Spot" + movement.rand).transform;
            Assert.Equal((spot?.position ?? position, spot?.rotation ?? rotation), (statue.position, statue.rotation));
            Assert.Equal(spot == null ? 0 : 1, Count(printed, @"\[sound\] Rattle"));
        }
        Assert.Equal(5, rolls.Count);
    }

    [Fact]
    public void PlayerFallsWalksAndRunsWithFootsteps()
    {
        NewGame();
        var player = Find("Player").transform;
        // Standing for a second makes no footsteps, and the player ends on the ground at y = 0.
        Assert.Equal(0, Count(Do("wait 1"), @"\[sound\] Footstep"));
        Assert.Equal(0, player.position.y);

        // Walking backwards 1.9 s must give two footsteps and z = -0.8 × 1.9 = -1.52, that is 0.8
        // units a second.
        Assert.Equal(2, Count(Do("hold S 1.9"), @"\[sound\] Footstep"));
        Assert.Equal(-0.8 * 1.9, player.position.z, 0.01);
        Assert.Equal(4, Count(Do("wait 0.1", "hold LeftShift+S 1.9"), @"\[sound\] Footstep"));
        // The expected z, -1.8 × 1.9 = -3.42, is counted from the start, so the run adds 1.9 units
        // to the walk's -1.52.
        Assert.Equal(-1.8 * 1.9, player.position.z, 0.02);

        // Stepping off a ledge after standing falls from rest.
        player.position = new Vector3(0, 1, 0);
        Do("wait 0.1");
        // At most a 0.1 drop in 0.1 s is allowed, so a large downward speed carried over from
        // standing would fail.
        Assert.InRange(player.position.y, 0.9f, 1);
    }

    [Fact]
    public void StaminaLocksRunningAtZeroAndUnlocksItAt300()
    {
        NewGame();
        var movement = Get<Player_Movement>("Player");
        // 10.5 s of running must use up the stamina: panting plays and neither running nor the
        // ability to run remains.
        string spent = Do("hold LeftShift+S 10.5");
        Assert.Contains("[sound] Panting", spent);
        Assert.False(movement.canrun || movement.isrunning);

        // After 4 s of rest, Shift still only walks; after 6 s more, running unlocks again.
        Do("wait 4", "hold LeftShift+S 0.5");
        Assert.True(movement.iswalking && !movement.canrun);
        Do("wait 6", "hold LeftShift+S 0.5");
        Assert.True(movement.isrunning && movement.canrun);
    }

    [Fact]
    public void MouseLooksWithTheSavedSensitivityAndClampsThePitch()
    {
        // Sensitivity 2 set at the title must carry into the game; 45 × 2 = 90 degrees of yaw
        // turns forward to x = 1.
        Do("Title_Menu_Manager.Mouse_Sensitivity_Slider 2");
        NewGame();
        var (player, camera) = (Find("Player").transform, Find("Main_Camera").transform);
        Do("mouse 45 0");
        Assert.Equal(1, player.forward.x, 0.001);
        Do("mouse 0 15");
        // 15 × 2 = 30 degrees of pitch gives forward.y = sin 30° = 0.5; the ±1000 moves must stop
        // at straight up and straight down.
        Assert.Equal(0.5, camera.forward.y, 0.001);
        Do("mouse 0 1000");
        Assert.Equal(1, camera.forward.y, 0.001);
        Do("mouse 0 -1000");
        Assert.Equal(-1, camera.forward.y, 0.001);
    }

    [Fact]
    public void CameraBobFollowsIdleWalkingAndRunning()
    {
        NewGame();
        var animator = Get<Animator>("Main_Camera");
        string Bob() => string.Join(" ", new[] { "isidle", "iswalking", "isrunning" }.Where(animator.GetBool));
        // Exactly one of the three animator flags may be on, following idle, walking and running.
        Assert.Equal("isidle", Bob());
        Do("hold S 0.5");
        Assert.Equal("iswalking", Bob());
        Do("hold LeftShift+S 0.5");
        Assert.Equal("isrunning", Bob());
    }

    [Fact]
    public void PauseMenuStopsThePlayerAppliesSettingsAtOnceAndExitsToTheTitle()
    {
        NewGame();
        var player = Find("Player");
        Do("key Escape");
        // Pausing hides the HUD, stops movement, mouse look and the camera animator, and frees and
        // shows the cursor.
        Assert.True(Shown("Pause_Menu") && !Shown("Player_HUD"));
        Assert.False(player.GetComponent<Player_Movement>().enabled || Get<Mouse_Controller>("Main_Camera").enabled || Get<Animator>("Main_Camera").enabled);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        var stood = player.transform.position;
        // While paused, Tab must not open the inventory and holding S must not move the player.
        Do("key Tab", "hold S 1");
        Assert.Equal(stood, player.transform.position);
        Assert.False(Shown("Player_Inventory"));

        // The pause screen's option menus unwind one level per Escape, as at the title.
        Do("Pause_Menu_Manager.Displayoptions", "Pause_Menu_Manager.DisplayAdvOptions", "Pause_Menu_Manager.DisplayCredits", "key Escape");
        Assert.True(Shown("Adv_Options_Menu") && !Shown("Credits_Screen"));
        Do("key Escape");
        Assert.True(Shown("Options_Menu") && !Shown("Adv_Options_Menu"));
        Do("Pause_Menu_Manager.DisplayCustomKeyBindingsScreen", "key Escape");
        Assert.True(Shown("Options_Menu") && !Shown("Custom_KeyBindings_Screen"));
        Do("key Escape");
        Assert.True(Shown("Pause_Menu") && !Shown("Options_Menu"));
        Do("Pause_Menu_Manager.DisplayLoadGame", "key Escape");
        Assert.True(Shown("Pause_Menu") && !Shown("Load_Game"));
        // After the save message, Escape leaves Save_Game up with Pause_Menu hidden; only
        // ExitSavegameMsg goes back.
        Do("Pause_Menu_Manager.DisplaySavegameMsg", "key Escape");
        Assert.True(Shown("Save_Game") && !Shown("Pause_Menu"));
        Do("Pause_Menu_Manager.ExitSavegameMsg");
        Assert.True(Shown("Pause_Menu") && !Shown("Save_Game"));

        // Settings changed while paused must act at once on the live camera, controller, crosshair
        // and post-processing.
        Do("Pause_Menu_Manager.FOVSlider 75", "Pause_Menu_Manager.Mouse_Sensitivity_Slider 3", "Pause_Menu_Manager.CrosshairVisible false", "Pause_Menu_Manager.Post_Processing_Toggle_Set false");
        Assert.Equal((75, 3), (Get<Camera>("Main_Camera").fieldOfView, Get<Mouse_Controller>("Main_Camera").mouseSensitivity));
        Assert.False(Find("Crosshair").activeSelf || Get<PostProcessLayer>("Main_Camera").enabled || Get<PostProcessVolume>("Main_Camera").enabled);

        // Escape resumes the game: the HUD, movement, mouse look and animator return, and the
        // cursor is locked and hidden.
        Do("key Escape");
        Assert.True(!Shown("Pause_Menu") && Shown("Player_HUD"));
        Assert.True(player.GetComponent<Player_Movement>().enabled && Get<Mouse_Controller>("Main_Camera").enabled && Get<Animator>("Main_Camera").enabled);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));

        // After this run of Tab and Escape presses, asking to exit and pressing Escape must leave
        // the confirmation up with mouse look off.
        Do("key Tab", "key Escape", "key Tab", "Pause_Menu_Manager.ExitToTitleScreen", "key Escape");
        Assert.True(Shown("Quit_To_Title_Msg") && !Shown("Pause_Menu") && !Get<Mouse_Controller>("Main_Camera").enabled);
        Do("Pause_Menu_Manager.DoNotExitToTitleScreen");
        Assert.True(Shown("Pause_Menu") && !Shown("Quit_To_Title_Msg"));
        // Confirming loads scene 0 behind the loading screen, and 0.1 s later the title manager is
        // back.
        Do("Pause_Menu_Manager.ExitToTitleScreen", "Pause_Menu_Manager.ActuallyExitToTitleScreen");
        Assert.True(Shown("Loading_Screen") && !Shown("Quit_To_Title_Msg"));
        Assert.Contains("[scene] 0 loaded", Do("wait 0.1"));
        Assert.NotNull(Find("Title_Menu_Manager"));
    }

    [Fact]
    public void InventoryOpensAndClosesOnTheInventoryKey()
    {
        NewGame();
        var player = Find("Player").transform;
        Do("key Tab");
        // The inventory hides the HUD and stops mouse look, yet unlike the pause menu the player
        // can still walk.
        Assert.True(Shown("Player_Inventory") && !Shown("Player_HUD") && !Get<Mouse_Controller>("Main_Camera").enabled);
        var stood = player.position;
        Do("hold S 0.5");
        Assert.NotEqual(stood, player.position);
        Do("key Tab");
        Assert.True(!Shown("Player_Inventory") && Shown("Player_HUD") && Get<Mouse_Controller>("Main_Camera").enabled);
    }

    [Fact]
    public void EveryActionStartsOnItsDefaultKeyAndARebindingHoldsInTheNextScene()
    {
        Do("wait 0.1");
        var defaults = new[] { KeyCode.W, KeyCode.S, KeyCode.D, KeyCode.A, KeyCode.LeftShift, KeyCode.E, KeyCode.Q, KeyCode.F, KeyCode.Tab, KeyCode.V };
        // Checked after a wait: the ten KeyAction values 0 to 9 each map to their default key, in
        // this order.
        Assert.Equal(defaults, Enumerable.Range(0, 10).Select(i => KeyBindingManager.GetKeyCode((KeyAction)i)));

        Do("Title_Menu_Manager.Displayoptions", "Title_Menu_Manager.DisplayCustomKeyBindingsScreen", "box5.ChangeKey", "key R");
        // Pressing R after box5.ChangeKey must bind run to R.
        Assert.Equal(KeyCode.R, KeyBindingManager.GetKeyCode(KeyAction.run));
        NewGame();
        var movement = Get<Player_Movement>("Player");
        Do("hold LeftShift+S 0.5");
        // In the game scene Shift now only walks and R runs, so the binding must outlast the scene
        // load.
        Assert.True(movement.iswalking && !movement.isrunning);
        Do("hold R+S 0.5");
        Assert.True(movement.isrunning);
    }

    [Fact]
    public void StatueWhenSeenPlaysAHorrorSoundAndOnceUnseenHeadsForWhereThePlayerStood()
    {
        // Starting the game must play exactly one of Horror1 to Horror8 while the statue is in
        // view.
        Assert.Equal(1, Count(NewGame(), @"\[sound\] Horror[1-8]"));
        var (ai, statue) = (Get<SCP_173_AI>("SCP173"), Find("SCP173").transform);
        Assert.True(ai.is173watched);
        Do("hold S 1");
        // While watched, the statue must stay at z = 5 even as the player backs away.
        Assert.Equal(5, statue.position.z);

        var stood = Find("Player").transform.position;
        Do("mouse 180 0");
        Assert.False(ai.is173watched);
        // The moment it goes unseen, the agent's destination must be where the player stood then.
        Assert.Equal(stood, Get<NavMeshAgent>("SCP173").destination);
        Do("wait 0.2");
        // Unseen for 0.2 s, the statue must close at least 0.5 units; turned to again, it must
        // stay where it was seen.
        Assert.True(statue.position.z < 4.5f);
        Do("mouse 180 0");
        var seen = statue.position;
        Do("wait 0.2");
        Assert.Equal(seen, statue.position);
    }

    [Fact]
    public void StatueTouchingThePlayerKillsOnlyWhileUnwatched()
    {
        NewGame();
        string watched = Do("hold W 4.5");
        // Walking 4.5 s toward the statue while looking at it brings the player within 1.5 units,
        // which must not kill.
        Assert.True(Vector3.Distance(Find("Player").transform.position, Find("SCP173").transform.position) < 1.5f);
        Assert.DoesNotContain("You Died!", watched);

        SceneManager.LoadScene(1);
        string unwatched = Do("wait 0.1", "mouse 180 0", "wait 1");
        // In a fresh scene 1, turning away for a second must print NS1 to NS3, the death line and
        // Damage1, in that order and on consecutive lines.
        Assert.Matches(@"\[sound\] NS[1-3]\nYou Died! Dumbass!\n\[sound\] Damage1\n", unwatched);
    }

    [Fact]
    public void StatueRattlesEveryFiveToTwelveSeconds()
    {
        NewGame();
        var rattle = Get<SCP173Rattle>("SCP173");
        int rounds = 0, start = -1;
        // A round shows as timedelay changing; the next round must come delay × 60 frames later,
        // with up to 2 frames of slack.
        float delay = rattle.timedelay;
        for (int frame = 0; frame < 60 * 60; frame++)
        {
            string printed = Printed(Engine.Frame);
            if (rattle.timedelay == delay)
                continue;
            if (start >= 0)
                Assert.InRange(frame - start, delay * 60, delay * 60 + 2);
            Assert.InRange(rattle.timedelay, 5, 12);
            // The sound follows rand: above 7 gives R1, above 4 gives R2, and otherwise R3.
            Assert.Equal(1, Count(printed, @"\[sound\] " + (rattle.rand > 7 ? "R1" : rattle.rand > 4 ? "R2" : "R3")));
            (delay, start) = (rattle.timedelay, frame);
            rounds++;
        }
        // Delays of 5 to 12 s allow at most 60 / 5 = 12 rounds; all 12 s delays give rounds at 12,
        // 24, 36 and 48 s, which is four.
        Assert.InRange(rounds, 4, 12);
    }

    [Fact]
    public void LightFlickersAndSparksFlick()
    {
        NewGame();
        var (light, sparks) = (Get<Light>("Light"), Get<ParticleSystem>("Sparks"));
        Assert.False(sparks.isPlaying);
        int switches = 0;
        bool lit = light.enabled, sparked = false;
        for (int frame = 0; frame < 20 * 60; frame++)
        {
            Engine.Frame();
            if (light.enabled != lit)
                (lit, switches) = (light.enabled, switches + 1);
            sparked |= sparks.isPlaying;
        }
        // 2 × 20 / 0.75 ≈ 53.3 to 2 × 20 / 0.2 = 200 switches in 20 s, that is, two switches every
        // 0.2 to 0.75 s.
        Assert.InRange(switches, 2 * 20 / 0.75, 2 * 20 / 0.2);
        Assert.True(sparked);
    }
}
