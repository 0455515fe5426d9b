/*
 * Swaps the panel shown on a new-game menu. Each public method takes no arguments, which suits a
 * UI Button's click event. It turns one of six screen objects on and the other five off, so after
 * any press exactly one panel is active.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class New_Game_Menu_Manager : MonoBehaviour
{
    public GameObject Easy_Screen;
    public GameObject Normal_Screen;
    public GameObject Hard_Screen;
    public GameObject Hell_Screen;
    public GameObject Nut_Screen;
    public GameObject Twice_Screen;

    /// <summary>
    /// All six SetActive calls run on every press, so the result does not depend on which panel was
    /// up before. An unassigned screen field throws and leaves the later calls undone.
    /// </summary>
    public void Easy_Button_Press()
    {
        Normal_Screen.SetActive(false);
        Hard_Screen.SetActive(false);
        Hell_Screen.SetActive(false);
        Nut_Screen.SetActive(false);
        Easy_Screen.SetActive(true);
        Twice_Screen.SetActive(false);
    }

    public void Normal_Button_Press()
    {
        Normal_Screen.SetActive(true);
        Hard_Screen.SetActive(false);
        Hell_Screen.SetActive(false);
        Nut_Screen.SetActive(false);
        Easy_Screen.SetActive(false);
        Twice_Screen.SetActive(false);
    }

    public void Hard_Button_Press()
    {
        Normal_Screen.SetActive(false);
        Hard_Screen.SetActive(true);
        Hell_Screen.SetActive(false);
        Nut_Screen.SetActive(false);
        Easy_Screen.SetActive(false);
        Twice_Screen.SetActive(false);
    }

    public void Hell_Button_Press()
    {
        Normal_Screen.SetActive(false);
        Hard_Screen.SetActive(false);
        Hell_Screen.SetActive(true);
        Nut_Screen.SetActive(false);
        Easy_Screen.SetActive(false);
        Twice_Screen.SetActive(false);
    }

    public void Nut_Button_Press()
    {
        Normal_Screen.SetActive(false);
        Hard_Screen.SetActive(false);
        Hell_Screen.SetActive(false);
        Nut_Screen.SetActive(true);
        Easy_Screen.SetActive(false);
        Twice_Screen.SetActive(false);
    }

    /// <summary>
    /// This button turns on Twice_Screen, the only panel no other method activates.
    /// </summary>
    public void TAS_Button_Press()
    {
        Normal_Screen.SetActive(false);
        Hard_Screen.SetActive(false);
        Hell_Screen.SetActive(false);
        Nut_Screen.SetActive(false);
        Easy_Screen.SetActive(false);
        Twice_Screen.SetActive(true);
    }
}
