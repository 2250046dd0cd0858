using UnityEngine;

/// <summary>
/// One instance of the prefab that Resources holds under T's name, made at its first use.
/// </summary>
public class SingletonPrefab<T> where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
                instance = Object.Instantiate(Resources.Load<GameObject>(typeof(T).Name)).GetComponent<T>();
            return instance;
        }
    }
}
