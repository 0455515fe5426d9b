/*
 * Each frame, checks through KeyBindingManager whether ten of the eleven actions were pressed: the
 * four directions, run, both interacts, flashlight, inventory and local voice. The console action
 * is not polled here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Listener : MonoBehaviour {
	public GameObject box1;
	public GameObject box2;
	public GameObject box3;
	public GameObject box4;
	public GameObject box5;
    public GameObject box6;
    public GameObject box7;
    public GameObject box8;
    public GameObject box9;
    public GameObject box10;

    private void Update()
    {
        // GetKeyDown is true only on the frame the bound key goes down, so holding a key counts as
        // one press.
        if (KeyBindingManager.GetKeyDown(KeyAction.foward))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.backward))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.right))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.left))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.run))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.interact))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.interact2))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.flashlight))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.inventory))
        {

        }
        if (KeyBindingManager.GetKeyDown(KeyAction.localvoice))
        {

        }

    }

}
