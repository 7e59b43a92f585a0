using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the first level over in a save folder of its own. Build() lays the level out as
/// the example does: the main camera with the menu, the backgrounds, the ground and the player.
/// </summary>
public abstract class LevelTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "platformer-tests", Guid.NewGuid().ToString("N"));

    protected MenuController menu;
    protected RaycastCharacterController player;
    protected GameObject ground;

    protected LevelTest()
    {
        LevelScene.Load(2, dataPath);
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }

    /// <summary>
    /// Ground with its top at y 0 from x -20 to 40, and the player standing on it at x.
    /// </summary>
    protected RaycastCharacterController Build(float x = 0f)
    {
        menu = LevelScene.Camera();
        LevelScene.Backgrounds();
        ground = LevelScene.Box("Ground", new Vector3(10f, -0.5f, 0f), new Vector3(60f, 1f, 1f));
        player = LevelScene.Player(new Vector3(x, 0.5f, 0f));
        return player;
    }

    protected HitBox Hit { get { return player.GetComponent<HitBox>(); } }
    protected SimpleHealth Health { get { return player.GetComponent<SimpleHealth>(); } }
    protected TouchController Touch { get { return Camera.main.GetComponentInChildren<TouchController>(); } }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame();
        }
    }

    protected static void Seconds(float seconds) { EngineHost.Run(seconds); }

    /// <summary>
    /// Holds an on-screen button for the given time, then lets it go.
    /// </summary>
    protected void Hold(string button, float seconds)
    {
        Touch.Press(button);
        Seconds(seconds);
        Touch.Release(button);
    }
}
