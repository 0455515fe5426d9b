// Stand-in for Unity's UI, TextMeshPro and Post Processing packages (not their code): the widgets
// and components the game's scripts use. No widget events: the host calls the handler a scene
// wires to a widget. Unity cannot run here; see README.md.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
        public void SetValueWithoutNotify(float input) => value = input;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
        public void SetIsOnWithoutNotify(bool value) => isOn = value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessLayer : Behaviour
    {
    }

    public class PostProcessVolume : Behaviour
    {
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }

    public class TMP_Dropdown : UnityEngine.Behaviour
    {
        public readonly List<string> options = new List<string>();
        public int value;
        public string captionText;

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        public void RefreshShownValue() => captionText = value < options.Count ? options[value] : "";
        public void SetValueWithoutNotify(int input) => value = input;
    }
}
