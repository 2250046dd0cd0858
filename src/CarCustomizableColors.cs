using UnityEngine;

/// <summary>
/// One colour of a car: the body in that colour, on a child object of the car.
/// </summary>
public class CarCustomizableColors : MonoBehaviour
{
    public bool active;
    public bool locked;
}
