// Stand-in for the Unity engine: plain replacement of UnityEngine's UI classes, not Unity's code.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Graphic : Behaviour { }

public class Text : Graphic
{
    public string text { get; set; } = "";
    public FontStyle fontStyle { get; set; }
}

public class Image : Graphic { }

public class Button : Behaviour
{
    public class ButtonClickedEvent : UnityEvent { }
    public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    public bool interactable { get; set; } = true;
}
