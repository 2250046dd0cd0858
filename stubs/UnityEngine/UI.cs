// Stand-in for the Unity engine's UI, which is not rebuilt: the widgets' state that the game's
// scripts read and write.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : MonoBehaviour
{
    public UnityEvent onClick = new UnityEvent();
}

/// <summary>
/// Turning one toggle of a group on turns the others off.
/// </summary>
public class Toggle : MonoBehaviour
{
    public ToggleGroup group;
    bool value;

    public bool isOn
    {
        get { return value; }
        set
        {
            if (value && group)
                group.SetAllTogglesOff();
            this.value = value;
        }
    }
}

public class ToggleGroup : MonoBehaviour
{
    public void SetAllTogglesOff()
    {
        foreach (Toggle toggle in Host.objects.Select(obj => obj.GetComponent<Toggle>()).Where(toggle => toggle != null && toggle.group == this))
            toggle.isOn = false;
    }
}

public class Text : MonoBehaviour
{
    public string text = "";
}

public class Image : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
    public Sprite sprite;
}

public class ScrollRect : MonoBehaviour
{
    public Transform content;
}
