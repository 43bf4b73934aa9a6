using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the example builds it, and plays frames with held input.</summary>
static class Play
{
    public static void Load(string scene, bool altPlay = false)
    {
        Scenes.RegisterAll(altPlay);
        Input.mousePosition = Vector3.zero;
        SceneManager.LoadScene(scene);
    }

    /// <summary>Runs frames holding buttons and keys ("Fire1", "Space") and axes ("Horizontal=1").</summary>
    public static void Frames(int count, params string[] held)
    {
        Input.ReleaseAll();
        foreach (var name in held)
        {
            var parts = name.Split('=');
            Input.Set(parts[0], parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1);
        }
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    public static GameObject Find(string name)
    {
        return Object.FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);
    }

    /// <summary>Presses the left mouse button at one point, moves to another and lets go.</summary>
    public static void Drag(float fromX, float fromY, float toX, float toY)
    {
        Input.mousePosition = new Vector3(fromX, fromY, 0);
        Frames(1, "Mouse0");
        Input.mousePosition = new Vector3(toX, toY, 0);
        Frames(1, "Mouse0");
        Frames(1);
    }

    /// <summary>What the frames write on standard output.</summary>
    public static string Output(System.Action action)
    {
        var standard = System.Console.Out;
        var writer = new StringWriter();
        System.Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(standard);
        }
        return writer.ToString();
    }

    /// <summary>Walks the Overworld player right through the three collectables and stops.</summary>
    public static void CollectThree()
    {
        Load("Overworld");
        Frames(22, "Horizontal=1");
        Frames(2);
    }
}
