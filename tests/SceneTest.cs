using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test with a 1080 x 1920 screen and no touches, and destroys what it made after it.
/// </summary>
public abstract class SceneTest : IDisposable {
    protected const float Frame30 = 1 / 30f;

    protected SceneTest() {
        Screen.width = 1080;
        Screen.height = 1920;
        touch();
    }

    public void Dispose() {
        foreach (var g in SceneManager.GetActiveScene().GetRootGameObjects()) UnityEngine.Object.Destroy(g);
        Engine.RunFrame(0);
    }

    /// <summary>Puts touches on the screen as (x, y, first landing x, first landing y); the mouse follows the first.</summary>
    protected static void touch(params (float x, float y, float rawX, float rawY)[] touches) {
        Input.touches = Array.ConvertAll(touches, t => new Touch { position = new Vector2(t.x, t.y), rawPosition = new Vector2(t.rawX, t.rawY) });
        if (touches.Length > 0) Input.mousePosition = Input.touches[0].position;
    }

    protected static string logOf(Action action) {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
