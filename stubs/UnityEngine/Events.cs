// Stand-in for the Unity engine's events, which are not rebuilt: the click events that the host
// invokes.
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public class UnityEvent
{
    List<UnityAction> listeners = new List<UnityAction>();

    public void AddListener(UnityAction call)
    {
        listeners.Add(call);
    }

    public void RemoveAllListeners()
    {
        listeners.Clear();
    }

    public void Invoke()
    {
        foreach (UnityAction call in listeners.ToArray())
            call();
    }
}
