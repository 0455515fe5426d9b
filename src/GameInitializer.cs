using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Title-screen starter: every game mode loads scene 1 behind a progress bar once a game name is
/// entered.
/// </summary>
public class GameInitializer : MonoBehaviour
{
    // Loading Bar Objects
    public GameObject Loading_Screen;
    public Slider Loading_Bar;
    public GameObject Gamemode_Select;

    // New Game Initialize Data
    public string Game_Name;

    // Function of taking in user input and adding onto gamedata for new game
    public void Input_Field_Game_Name(string userinput)
    {
        Game_Name = userinput;
    }

    // Initialize Easy Game
    public void Initialize_Easy_Game()
    {
        // All difficulty entries load scene 1; the chosen mode is not stored anywhere here.
        Levelloader(1);
    }

    // Initialize Normal Game
    public void Initialize_Normal_Game()
    {
        Levelloader(1);
    }

    // Initialize Hard Game
    public void Initialize_Hard_Game()
    {
        Levelloader(1);
    }

    // Initialize Hell Game
    public void Initialize_Hell_Game()
    {
        Levelloader(1);
    }

    // Initialize Nut Game
    public void Initialize_Nut_Game()
    {
        Levelloader(1);
    }

    // Initialize TAS Game
    public void Initialize_TAS_Game()
    {
        Levelloader(1);
    }

    // Load loading screen and game on GameMode Selection
    public void Levelloader(int sceneindex)
    {
        // Checks to make sure user inputs name
        if (Game_Name == "")
        {
            // Do nothing
        }

        else
        {
            StartCoroutine(Loadasync(sceneindex));
            Debug.Log("Loading Scene of index " + sceneindex);
        }
    }

    // Loads and initializes the game on gamemode selection
    IEnumerator Loadasync(int sceneindex)
    {
        // Level loader function, takes the given level and loads it in the background for asynchronized loading
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneindex);
        Loading_Screen.SetActive(true);
        Gamemode_Select.SetActive(false);

        while (!operation.isDone)
        {
            // Progress stops at 0.9 before activation, so it is rescaled to fill the bar, e.g. 0.9
            // becomes 1.
            float loadingprogress = Mathf.Clamp01(operation.progress / 0.9f);
            Loading_Bar.value = loadingprogress;
            yield return null;
        }
    }
}
