/*
 * Keeps one static map from game actions to keys and answers key queries through it with Unity's
 * legacy Input calls. Bindings enter only through UpdateDictionary. An action with no entry
 * resolves to KeyCode.None.
 */
using UnityEngine;
using System.Collections.Generic;
public static class KeyBindingManager
{
	public static Dictionary<KeyAction,KeyCode> keyDict = new Dictionary<KeyAction,KeyCode>();
	
	public static KeyCode GetKeyCode(KeyAction key)
	{
		KeyCode keyCode = KeyCode.None;
		// TryGetValue sets keyCode to its default on a miss, which is KeyCode.None, so an unbound
		// action returns None.
		keyDict.TryGetValue(key,out keyCode);
		return keyCode;
	}	
	
	public static bool GetKey(KeyAction key)
	{
		KeyCode keyCode = KeyCode.None;
		keyDict.TryGetValue(key,out keyCode);
		return Input.GetKey(keyCode);
	}
	
	public static bool GetKeyDown(KeyAction key)
	{
		KeyCode keyCode = KeyCode.None;
		keyDict.TryGetValue(key,out keyCode);
		return Input.GetKeyDown(keyCode);
	}
	
	public static bool GetKeyUp(KeyAction key)
	{
		KeyCode keyCode = KeyCode.None;
		keyDict.TryGetValue(key,out keyCode);
		return Input.GetKeyUp(keyCode);
	}
	
	public static void UpdateDictionary(KeyBinding key)
	{
		// Inserts a new action or overwrites an existing one, so rebinding the same action twice
		// never throws on a duplicate key.
		if(!keyDict.ContainsKey(key.keyAction))
			keyDict.Add(key.keyAction,key.keyCode);
		else
			keyDict[key.keyAction] = key.keyCode;
	}
	
}

/// <summary>
/// Members get implicit values 0 to 10 in this order; reordering renumbers them.
/// </summary>
public enum KeyAction
{
	foward,
	backward,
	right,
	left,
    run,
    interact,
    interact2,
    flashlight,
    inventory,
    localvoice,
    gameconsole,
}
