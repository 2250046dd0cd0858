using UnityEngine.UI;

/// <summary>
/// The parts shop's button; the tint is the scene's.
/// </summary>
public class TintedButton : Button
{
}
