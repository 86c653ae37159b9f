// Stand-in for the Unity engine: plain replacement of UnityEngine's UnityEvent, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public class UnityEvent
{
    List<UnityAction> listeners = new();

    public void AddListener(UnityAction call) => listeners.Add(call);
    public void RemoveListener(UnityAction call) => listeners.Remove(call);
    public void RemoveAllListeners() => listeners.Clear();
    public void Invoke() { foreach (var call in listeners.ToArray()) call(); }

    // A new event of the same type with its own copy of the listeners.
    internal UnityEvent Copy()
    {
        var copy = (UnityEvent)MemberwiseClone();
        copy.listeners = new List<UnityAction>(listeners);
        return copy;
    }
}
