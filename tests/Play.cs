using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

// The engine stand-in and the saved preferences are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's scenes with its own commands, as a user types them.
/// </summary>
static class Play
{
    public static void Garage(int score)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("playerScore", score);
        Program.Garage();
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Command(line);
    }

    public static void Shown(bool shown, params string[] names)
    {
        foreach (string name in names)
            Assert.True(shown == Host.objects.Any(obj => obj.name == name && obj.activeInHierarchy), name);
    }

    public static IEnumerable<T> All<T>(string name)
    {
        return Host.objects.Where(obj => obj.name == name && obj.activeInHierarchy).Select(obj => obj.GetComponent<T>());
    }

    public static List<CarInfo> Saved()
    {
        return JsonConvert.DeserializeObject<List<CarInfo>>(PlayerPrefs.GetString("carSaveInfo"));
    }
}
