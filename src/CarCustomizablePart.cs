using UnityEngine;

/// <summary>
/// One part on a child object of a car. Its object is shown while it is in use or previewed.
/// </summary>
public class CarCustomizablePart : MonoBehaviour
{
    public CarCustomizationPartTypes type;
    public bool active;
    public bool locked = true;

    /// <summary>
    /// Shows the part without changing whether it is in use.
    /// </summary>
    public void PreviewPart()
    {
        gameObject.SetActive(true);
    }

    public void SetActive(bool on)
    {
        active = on;
        gameObject.SetActive(on);
    }

    public static string GetTextForShopByType(CarCustomizationPartTypes type)
    {
        return type.ToString();
    }
}
