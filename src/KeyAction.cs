using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Members get implicit values 0 to 9 in this order; reordering renumbers them.
/// </summary>
public enum KeyAction {
	foward,
	backward,
	right,
	left,
	run,
	interact,
	interact2,
	flashlight,
	inventory,
	localvoice
}
