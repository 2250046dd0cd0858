using UnityEngine;

/// <summary>
/// Takes the garage camera from MouseOrbit to show one kind of part from its view point, and gives
/// it back. MouseOrbit's OnEnable and OnDisable switch this off and on.
/// </summary>
public class GarageCameraManager : MonoBehaviour
{
    public static GarageCameraManager Instance;

    // One view point a CarCustomizationPartTypes value, in the enum's order.
    public Transform[] viewPoints;

    void Awake()
    {
        Instance = this;
    }

    public void Target(CarCustomizationPartTypes type)
    {
        GetComponent<MouseOrbit>().enabled = false;
        transform.position = viewPoints[(int)type].position;
        transform.rotation = viewPoints[(int)type].rotation;
    }

    public void Disable()
    {
        GetComponent<MouseOrbit>().enabled = true;
    }
}
