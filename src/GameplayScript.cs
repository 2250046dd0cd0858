using UnityEngine;

/// <summary>
/// The road scene's controller, as far as this project holds it: the combo that traffic cars count.
/// </summary>
public class GameplayScript : MonoBehaviour
{
    public static GameplayScript Instance;

    public int currentCombo;
    public float timeLastCombo;

    void Awake()
    {
        Instance = this;
    }
}
