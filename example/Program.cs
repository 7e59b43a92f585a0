/*
 * Deletes any earlier save folder, loads level 2, and builds its objects through LevelScene. It
 * then steps 250 frames with EngineHost.Frame, pressing and releasing TouchController buttons on
 * fixed frames, and prints a status line every 25 frames. The scene must be built before the first
 * frame, and input starts only after that frame.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the first level (index 2). It builds the level's scene,
/// runs its frames with the on-screen buttons pressed (run, shoot, jump) and prints what happens.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string save = Path.Combine(Path.GetTempPath(), "platformer-example-save");
        if (Directory.Exists(save))
        {
            // Removed so that each run starts with no saved data left from an earlier run.
            Directory.Delete(save, true);
        }
        LevelScene.Load(2, save);

        LevelScene.Camera();
        LevelScene.Backgrounds();
        RaycastCharacterController player = LevelScene.Player(new Vector3(0f, 0.5f, 0f));
        LevelScene.Box("Ground", new Vector3(15f, -0.5f, 0f), new Vector3(40f, 1f, 1f));
        LevelScene.Walker(new Vector3(9f, 0.3f, 0f), new Vector3(12f, 0.3f, 0f));
        LevelScene.Atom(new GameObject("Atom")).transform.position = new Vector3(3f, 0.5f, 0f);
        LevelScene.Orb(new Vector3(6f, 0.5f, 0f), 1, 1);

        // Wakes the built objects; HitBox.Start records the player's starting position as its
        // respawn point here.
        EngineHost.Frame();
        TouchController touch = UnityEngine.Camera.main.GetComponentInChildren<TouchController>();
        HitBox hitBox = player.GetComponent<HitBox>();
        SimpleHealth health = player.GetComponent<SimpleHealth>();

        // Right stays held until frame 150, while each Press shows as a Down flag for one frame
        // only.
        touch.Press("Right");
        for (int frame = 1; frame <= 250; frame++)
        {
            if (frame == 40)
            {
                touch.Press("Shoot");
            }
            if (frame == 90)
            {
                touch.Press("Jump");
            }
            // Jump is held for frames 90 through 99, ten frames in all.
            if (frame == 100)
            {
                touch.Release("Jump");
            }
            if (frame == 150)
            {
                touch.Release("Right");
            }
            EngineHost.Frame();
            // True on frames 25, 50 and on up to 250, which gives ten lines.
            if (frame % 25 == 0)
            {
                // Null when no copy of the Shot prefab is active; the line's last part is then
                // left empty.
                GameObject shot = GameObject.Find("Shot(Clone)");
                Console.WriteLine("t={0:F2}s position={1} state={2} health={3} energy={4} score={5} platinum={6} orbs={7}{8}",
                    Time.time, player.transform.position, player.State, health.Health, health.energy, hitBox.score,
                    StoreInventory.GetItemBalance(StoreInfo.Currencies[0].ItemId), ES2.Load<int>("ntmcdata.amz?tag=DE_W1_Total"),
                    shot != null ? " shot at " + shot.transform.position : "");
            }
        }
    }
}
