using UnityEngine;

/// <summary>
/// One wheel set on a child object of a car. height is how high the car stands on it.
/// </summary>
public class CarCustomizableWheels : MonoBehaviour
{
    public bool active;
    public bool locked;
    public float height;
}
