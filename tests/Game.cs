using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene as the program does, from cleared prefs or again after a restart,
/// and keeps what the device and the log printed.
/// </summary>
static class Game
{
    public static StringWriter Output = new StringWriter();

    public static Scene Start(bool clearPrefs = true, Action<Scene> beforeLoad = null)
    {
        Engine.Clear();
        if (clearPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        // Static events outlive a scene inside one process; a new program starts without them.
        foreach (FieldInfo field in typeof(Main).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
        {
            field.SetValue(null, null);
        }
        Output = new StringWriter();
        Console.SetOut(Output);
        Console.SetError(Output);
        Scene scene = new Scene();
        beforeLoad?.Invoke(scene);
        scene.Load();
        return scene;
    }

    public static Scene Restart(Scene scene)
    {
        scene.menu.QuitGame();
        return Start(false);
    }

    // Starts the round, waits until an enemy has come, picks the weapon and fires.
    public static void FireAtAnEnemy(Scene scene, string weapon)
    {
        foreach (string command in new[] { "play", "wait 8", weapon, "fire" })
        {
            scene.Do(command);
        }
    }

    public static string[] Sounds()
    {
        return Output.ToString().Split('\n').Where(l => l.StartsWith("sound: ")).Select(l => l.Substring(7)).ToArray();
    }

    public static Enemy[] Enemies()
    {
        return UnityEngine.Object.FindObjectsOfType<Enemy>().Where(e => e.CompareTag("Enemy")).ToArray();
    }

    public static Bullet[] Bullets()
    {
        return UnityEngine.Object.FindObjectsOfType<Bullet>();
    }

    public static Collider Wall(string tag)
    {
        return new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
    }

    public static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}
