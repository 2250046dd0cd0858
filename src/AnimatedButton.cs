using UnityEngine.UI;

/// <summary>
/// The garage's button; the press animation is the scene's.
/// </summary>
public class AnimatedButton : Button
{
}
