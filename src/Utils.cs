using UnityEngine;

public static class Utils
{
    /// <summary>
    /// -1 or +1 at random.
    /// </summary>
    public static int RandSign()
    {
        return Random.Range(0, 2) * 2 - 1;
    }
}
