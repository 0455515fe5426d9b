using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One box of the key bindings screen: an action and its key, registered with KeyBindingManager.
/// The box's button calls ChangeKey, and the next key pressed becomes the action's key.
/// </summary>
public class KeyBinding : MonoBehaviour
{
    public KeyAction keyAction;
    public KeyCode keyCode;
    bool iswaitingforkey = false;

    // Start is called before the first frame update
    void Start()
    {
        // An action that already has a key keeps it, so a rebinding holds when the next scene loads.
        if (KeyBindingManager.GetKeyCode(keyAction) != KeyCode.None)
        {
            keyCode = KeyBindingManager.GetKeyCode(keyAction);
        }
        else
        {
            KeyBindingManager.UpdateDictionary(this);
        }
    }

    // Called by the box's button
    public void ChangeKey()
    {
        iswaitingforkey = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (iswaitingforkey == true)
        {
            foreach (KeyCode key in System.Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(key))
                {
                    keyCode = key;
                    KeyBindingManager.UpdateDictionary(this);
                    iswaitingforkey = false;
                    break;
                }
            }
        }
    }
}
