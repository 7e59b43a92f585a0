/*
 * Drives level scenes through the engine host to check the camera setup, the bat spawner, the
 * collider enabler, the menu button groups, end-of-level rewards, the sign-in button, the store
 * contents and dark-energy orbs. Each test lays out a level with the base class's Build, advances
 * frames or seconds, and then reads scene objects, the platinum balance, values saved under the
 * Key prefix and Play Games event counts. Menu handlers are reached through Tap, which fakes a
 * button release that sends a named message. Level reloads another scene index and rebuilds.
 * Rewards takes its thresholds from the loaded scene, so it must be called after that scene is
 * loaded.
 */
using System.Collections.Generic;
using System.Reflection;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelAndMenuTests : LevelTest
{
    const string Plat = SollazoStore.PLATINUM_CURRENCY_ITEM_ID;
    /// <summary>
    /// Prefix of every save key read or written in these tests; names such as ShowOnScreen,
    /// DE_W1_Total and the orb flags are appended to it.
    /// </summary>
    const string Key = "ntmcdata.amz?tag=";
    /// <summary>
    /// Event id that the orb test expects to rise by one for each orb collected while signed in.
    /// </summary>
    const string OrbEvent = "GPGS_EVENT_ID_PLACEHOLDER";

    /// <summary>
    /// Read afresh on each use, so tests can compare amounts before and after a reward or purchase.
    /// </summary>
    static int Balance { get { return StoreInventory.GetItemBalance(Plat); } }
    static uint Count(string id) { return PlayGamesPlatform.Instance.Events.GetCount(id); }
    /// <summary>
    /// The authentication result is discarded; tests check the effects of signing in afterwards.
    /// </summary>
    static void SignIn() { Social.localUser.Authenticate(b => { }); }
    /// <summary>
    /// Passes when actual lies within tolerance on either side of expected, bounds included; the
    /// default tolerance is 0.05.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 0.05f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }
    /// <summary>
    /// Found by object name on each use, so after Level loads another scene it returns that scene's
    /// CamSet.
    /// </summary>
    static CamSet Set { get { return GameObject.Find("CamSet").GetComponent<CamSet>(); } }

    /// <summary>
    /// A touch on a menu button: its release sends the handler to the target.
    /// </summary>
    static void Tap(GameObject target, string handler)
    {
        tk2dUIItem item = new GameObject("Button").AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnReleaseMethodName = handler;
        // The tests assert straight after Tap without advancing a frame, so they rely on Release
        // delivering the message at once.
        item.Release();
    }

    /// <summary>
    /// Loads the scene into this test's own save folder, so saved values carry over between levels
    /// within one test, then lays the level out again and returns the new CamSet.
    /// </summary>
    CamSet Level(int index)
    {
        LevelScene.Load(index, dataPath);
        Build();
        return Set;
    }

    /// <summary>
    /// The level's end buttons: rewards 10, 20, 40; this level's tiers score 100/200/300 and time
    /// 120/90/60, every other level's out of reach.
    /// </summary>
    static EndRewards Rewards()
    {
        GameObject end = new GameObject("EndButtons");
        end.AddComponent<MasterButtonController>();
        EndRewards rewards = end.AddComponent<EndRewards>();
        rewards.BronzeReward = 10;
        rewards.SilverReward = 20;
        rewards.GoldReward = 40;
        // Every public field is filled through reflection: GameObject fields get a child named
        // after the field, and fields whose names contain _1_ get tier thresholds.
        foreach (FieldInfo f in typeof(EndRewards).GetFields())
        {
            if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(rewards, LevelScene.Child(f.Name, end));
            }
            else if (f.Name.Contains("_1_"))
            {
                // A field belongs to this level when its name holds _1_ followed by the scene
                // index minus one. Scene 2 matches _1_1_, and scene 5 matches _1_4_.
                bool own = f.Name.Contains("_1_" + (Application.loadedLevel - 1) + "_");
                // The tier comes from the name's ending: Bronze is 0, Silver is 1 and any other
                // ending is 2.
                int tier = f.Name.EndsWith("Bronze") ? 0 : f.Name.EndsWith("Silver") ? 1 : 2;
                // Score fields get 100, 200 or 300 on this level and 1000 elsewhere. Time fields
                // get 120, 90 or 60 on this level and -1 elsewhere. For example, this level's
                // Silver time field gets 120 - 30 * 1 = 90.
                f.SetValue(rewards, f.Name.StartsWith("Score") ? (own ? 100 * (tier + 1) : 1000) : (own ? 120 - 30 * tier : -1));
            }
        }
        return rewards;
    }

    /// <summary>
    /// Marker put on the bat prefab. Each spawned copy records its spawn time and adds itself to a
    /// static list, which lasts from test to test, so a test clears it before counting.
    /// </summary>
    class Bat : MonoBehaviour
    {
        public static List<Bat> all = new List<Bat>();
        public float born;

        void Awake()
        {
            born = Time.time;
            all.Add(this);
        }
    }

    /// <summary>
    /// The CamSet settings are changed after Build but before the first frame, and that frame is
    /// expected to apply them to the backgrounds, the follow camera, the spawner and the music.
    /// </summary>
    [Fact]
    public void U1_CamSetDressesTheLevel()
    {
        Build();
        CamSet set = Set;
        set.OverRideCamCenter = true;
        set.CamCenter = 2f;
        set.EnemySpawner = true;
        set.EnemySpawnerRate = 3f;
        set.backg2tint = Color.red;
        // The spawner starts disabled; with EnemySpawner true, the test expects CamSet to enable
        // it and copy EnemySpawnerRate into SpawnRate.
        SpawnerCaveBat spawner = LevelScene.Child("Spawner", Camera.main.gameObject).AddComponent<SpawnerCaveBat>();
        spawner.enabled = false;
        Frames(1);
        Assert.Same(set.backg1, GameObject.Find("Paralox/Bg 1").GetComponent<SpriteRenderer>().sprite);
        SpriteRenderer bg2 = GameObject.Find("Paralox/Bg 2").GetComponent<SpriteRenderer>();
        Assert.Same(set.backg2, bg2.sprite);
        Assert.Equal(Color.red, bg2.color);
        // CamCenter, with OverRideCamCenter set, is expected to become the follow camera's
        // testnum2.
        Assert.Equal(2f, Camera.main.GetComponent<SmoothCamera2D>().testnum2);
        Assert.True(spawner.enabled);
        Assert.Equal(3f, spawner.SpawnRate);
        AudioSource music = Camera.main.GetComponent<AudioSource>();
        Assert.Same(set.BackGround, music.clip);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void U1_CamSetLevelBranches()
    {
        // The test expects scenes 3 and 6 to get a flat Lvl1_2Color background and no Paralox
        // object, and scene 8 to get the sunset colour. Scenes 7 and 9 keep the default colour and
        // raise Bg 2 to 0.3 and 0.15, while scene 8 leaves it at 0.
        foreach (int index in new[] { 3, 6, 7, 8, 9 })
        {
            CamSet set = Level(index);
            set.Lvl1_2Color = Color.blue;
            set.LvlSunsetColor = Color.red;
            Frames(1);
            bool flat = index == 3 || index == 6;
            Assert.Equal(flat ? Color.blue : index == 8 ? Color.red : default(Color), Camera.main.backgroundColor);
            Assert.Equal(flat, GameObject.Find("Paralox") == null);
            if (!flat)
            {
                Near(index == 7 ? 0.3f : index == 9 ? 0.15f : 0f, GameObject.Find("Paralox/Bg 2").transform.localPosition.y, 0.001f);
            }
        }
    }

    [Fact]
    public void U2_CameraFollowsThePlayer()
    {
        Build();
        // testnum2 acts as the vertical offset: after a second of running right, the camera should
        // sit at the player's x, 1.5 above the player, at z -10.
        Camera.main.GetComponent<SmoothCamera2D>().testnum2 = 1.5f;
        Frames(1);
        Hold("Right", 1f);
        Seconds(1f);
        Vector3 at = player.transform.position, cam = Camera.main.transform.position;
        Assert.True(at.x > 3f);
        Near(at.x, cam.x);
        Near(at.y + 1.5f, cam.y);
        Assert.Equal(-10f, cam.z);
    }

    [Fact]
    public void U3_SpawnerMakesABatEverySpawnRate()
    {
        Build();
        Set.EnemySpawner = true;
        Set.EnemySpawnerRate = 0.5f;
        // The Bat marker goes on the prefab, so every clone the spawner makes records itself.
        GameObject bat = EngineHost.Prefab("Bat");
        bat.AddComponent<Bat>();
        // The spawner sits at (5, 2, 10) under the camera; bats are expected at x 5 and within 0.5
        // of y 2.5.
        SpawnerCaveBat spawner = LevelScene.Child("Spawner", Camera.main.gameObject, new Vector3(5f, 2f, 10f)).AddComponent<SpawnerCaveBat>();
        spawner.bat = bat;
        spawner.enabled = false;
        // Cleared after setup, so the count covers only this test's spawns.
        Bat.all.Clear();
        // At rate 0.5 no bat exists at 0.4 s; by 1.6 s the bats spawned at 0.5, 1.0 and 1.5 make
        // three.
        Seconds(0.4f);
        Assert.Empty(Bat.all);
        Seconds(1.2f);
        Assert.Equal(3, Bat.all.Count);
        for (int i = 0; i < 3; i++)
        {
            // Bat i should be born at (i + 1) * 0.5 seconds, one rate interval apart.
            Near(0.5f * (i + 1), Bat.all[i].born);
            Near(5f, Bat.all[i].transform.position.x);
            Near(2.5f, Bat.all[i].transform.position.y, 0.5f);
        }
    }

    [Fact]
    public void U4_ColliderEnablerWakesChildrenNearTheCamera()
    {
        Build();
        GameObject group = new GameObject("Enemies");
        // The group is at x 35, far from the player at 0. Its child starts active, should be
        // switched off within 0.6 s, and should wake once 3 s of running right brings the camera
        // near.
        group.transform.position = new Vector3(35f, 0.5f, 0f);
        group.AddComponent<ColliderEnabler>();
        GameObject child = LevelScene.Child("Walker", group);
        Frames(1);
        Assert.True(child.activeInHierarchy);
        Seconds(0.6f);
        Assert.False(child.activeInHierarchy);
        Hold("Right", 3f);
        Seconds(1.5f);
        Assert.True(child.activeInHierarchy);
    }

    [Fact]
    public void U5_MenuButtonGroups()
    {
        Build();
        Frames(1);
        GameObject cam = menu.gameObject;
        // EnablePauseButtons is expected to show the main list and to hide the controller buttons
        // and the pause button.
        Tap(cam, "EnablePauseButtons");
        Assert.True(menu.ListMainButtons.activeSelf);
        Assert.False(menu.ListControllerButtons.activeSelf || menu.PauseButton.activeSelf);
        Tap(cam, "DisablePauseButtons");
        Assert.False(menu.ListMainButtons.activeSelf);
        Tap(cam, "EnableControllerButtons");
        Assert.True(menu.ListControllerButtons.activeSelf && menu.PauseButton.activeSelf);
        Tap(cam, "DisableBuyButtons");
        Assert.False(menu.ListShopButtons.activeSelf);
        Tap(cam, "EnableBuyButtons");
        Assert.True(menu.ListShopButtons.activeSelf);
        Tap(cam, "DisableLevelExitButtons");
        Assert.False(menu.ListLevelExitButtons.activeSelf);
        Tap(cam, "EnableLevelExitButtons");
        Assert.True(menu.ListLevelExitButtons.activeSelf);
        // The respawning list is shown before the confirm groups change, so the final check proves
        // that DisableConfirmButtons leaves it alone.
        Tap(cam, "DisableRespawningButtons");
        Tap(cam, "EnableRespawningButtons");
        Assert.True(menu.ListRespawningButtons.activeSelf);
        // Each confirm-related group is enabled by its own handler, but a single
        // DisableConfirmButtons is expected to hide all four.
        Tap(cam, "DisableConfirmButtons");
        foreach (string group in new[] { "FreeJump", "FreeClimb", "FreeRespawn", "Confirm" })
        {
            Tap(cam, "Enable" + group + "Buttons");
        }
        Assert.True(menu.ListConfirmButtons.activeSelf && menu.ListFreeJumpButtons.activeSelf && menu.ListFreeClimbButtons.activeSelf && menu.ListFreeRespawnButtons.activeSelf);
        Tap(cam, "DisableConfirmButtons");
        Assert.False(menu.ListConfirmButtons.activeSelf || menu.ListFreeJumpButtons.activeSelf || menu.ListFreeClimbButtons.activeSelf || menu.ListFreeRespawnButtons.activeSelf);
        Assert.True(menu.ListRespawningButtons.activeSelf);
    }

    [Fact]
    public void U5_SocialOnlySignedInControllersOnlyWithShowOnScreen()
    {
        Build();
        Frames(1);
        GameObject cam = menu.gameObject;
        // Signed in first, then signed out. Before each handler the social list is set to the
        // opposite state, so the assertion proves the handler set it.
        foreach (bool signedIn in new[] { true, false })
        {
            if (signedIn)
            {
                SignIn();
            }
            else
            {
                PlayGamesPlatform.Instance.SignOut();
            }
            foreach (string handler in new[] { "EnablePauseButtons", "EnableLevelExitButtons", "GPGSDONE" })
            {
                menu.ListSocialButtons.SetActive(!signedIn);
                Tap(cam, handler);
                Assert.Equal(signedIn, menu.ListSocialButtons.activeSelf);
            }
            // GPGSBUSY is expected to hide the social list whether or not the player is signed in.
            Tap(cam, "GPGSBUSY");
            Assert.False(menu.ListSocialButtons.activeSelf);
        }
        // With ShowOnScreen saved as false, re-enabling the controller buttons should leave them
        // and the pause button hidden.
        ES2.Save(false, Key + "ShowOnScreen");
        Tap(cam, "DisableControllerButtons");
        Tap(cam, "EnableControllerButtons");
        Assert.False(menu.ListControllerButtons.activeSelf || menu.PauseButton.activeSelf);
    }

    [Fact]
    public void U6_PauseMenuShowsAndHidesItsGroup()
    {
        Build();
        GameObject pause = new GameObject("PauseMenu");
        PauseMenu pauseMenu = pause.AddComponent<PauseMenu>();
        pauseMenu.ListMainButtons = LevelScene.Child("Main", pause);
        Frames(1);
        // EnableBuyButtons must not reopen the main list; only EnablePauseButtons does.
        Tap(pause, "DisablePauseButtons");
        Assert.False(pauseMenu.ListMainButtons.activeSelf);
        Tap(pause, "EnableBuyButtons");
        Assert.False(pauseMenu.ListMainButtons.activeSelf);
        Tap(pause, "EnablePauseButtons");
        Assert.True(pauseMenu.ListMainButtons.activeSelf);
    }

    [Fact]
    public void U7_EndRewardsPaysTheTiersReached()
    {
        Build();
        EndRewards rewards = Rewards();
        Frames(1);
        // Signed in after the first frame, so the rewards should report Play Games events.
        SignIn();
        // Counts are taken before unlocking, so the checks measure the increase.
        uint score = Count("YOUR_SCORE_EVENT_ID"), time = Count("YOUR_TIME_EVENT_ID");
        // Score 250 passes 100 and 200 but not 300, and time 75 is within 120 and 90 but not 60.
        // That pays 10 + 20 on each side, 60 in all, and adds 2 to each event count. Only the
        // silver badges should show.
        rewards.UnlockRewards(250, 75);
        Assert.Equal(60, Balance);
        Assert.True(rewards.SilverScore.activeSelf && rewards.SilverTime.activeSelf);
        Assert.False(rewards.BronzeScore.activeSelf || rewards.GoldScore.activeSelf || rewards.BronzeTime.activeSelf || rewards.GoldTime.activeSelf);
        Assert.Equal(score + 2, Count("YOUR_SCORE_EVENT_ID"));
        Assert.Equal(time + 2, Count("YOUR_TIME_EVENT_ID"));
    }

    [Fact]
    public void U7_EndRewardsTiersPerLevelAndSignedOut()
    {
        Build();
        EndRewards rewards = Rewards();
        Frames(1);
        uint score = Count("YOUR_SCORE_EVENT_ID"), time = Count("YOUR_TIME_EVENT_ID");
        // Score 99 and time 121 reach no tier, so nothing is paid.
        rewards.UnlockRewards(99, 121);
        Assert.Equal(0, Balance);
        Assert.True(rewards.BronzeScore.activeSelf && rewards.GoldScore.activeSelf && rewards.BronzeTime.activeSelf && rewards.GoldTime.activeSelf);
        // Scene 2 reuses the rewards built above. Each later scene is loaded and gets new rewards
        // whose own-level thresholds follow the new scene index.
        for (int index = 2; index <= 9; index++)
        {
            if (index > 2)
            {
                Level(index);
                rewards = Rewards();
                Frames(1);
            }
            int before = Balance;
            // Score 300 and time 60 reach every tier on both sides: (10 + 20 + 40) * 2 = 140, and
            // only the gold badges show.
            rewards.UnlockRewards(300, 60);
            Assert.Equal(before + 140, Balance);
            Assert.True(rewards.GoldScore.activeSelf && rewards.GoldTime.activeSelf);
            Assert.False(rewards.SilverScore.activeSelf || rewards.BronzeScore.activeSelf || rewards.SilverTime.activeSelf || rewards.BronzeTime.activeSelf);
        }
        // This test never signs in, so the event counts must not change.
        Assert.Equal(score, Count("YOUR_SCORE_EVENT_ID"));
        Assert.Equal(time, Count("YOUR_TIME_EVENT_ID"));
    }

    [Fact]
    public void U8_SignInButtonAndSocialLoginsFollowSignIn()
    {
        Build();
        GameObject sign = new GameObject("SignIn");
        ButtonSignIN button = sign.AddComponent<ButtonSignIN>();
        // The button's tk2dUIItem sends to the SignIn object; the handler name it holds shows
        // which action the button is set to perform.
        button.noticeText = LevelScene.Child("Label", sign).AddComponent<tk2dTextMesh>();
        tk2dUIItem item = button.SignInButton = sign.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = sign;
        GameObject panel = new GameObject("LoginPanel");
        Button panelButton = panel.AddComponent<Button>();
        Image image = panel.AddComponent<Image>();
        DisableSocialLogins logins = panel.AddComponent<DisableSocialLogins>();
        GameObject part = LevelScene.Child("Part", panel);
        part.AddComponent<SpriteRenderer>();
        part.SetActive(false);
        logins.SButtons = new GameObject("SocialButtons");
        logins.Login1 = new GameObject("Login1");
        logins.Login2 = new GameObject("Login2");
        logins.Login3 = new GameObject("Login3");
        Frames(1);
        // The wanted states are false, true, false. Release is called only when the current state
        // differs, and each release is expected to toggle sign-in. Then 1.1 s passes before the UI
        // is checked.
        foreach (bool signedIn in new[] { false, true, false })
        {
            if (signedIn != Social.localUser.authenticated)
            {
                item.Release();
                Assert.Equal(signedIn, Social.localUser.authenticated);
            }
            Seconds(1.1f);
            Assert.Equal(signedIn ? "SIGN OUT" : "SIGN IN", button.noticeText.text);
            Assert.Equal(signedIn ? "PlusLogOut" : "PlusLogIn", item.SendMessageOnReleaseMethodName);
            // Signed out, the panel part, button, image and the three login objects show; signed
            // in, only SButtons shows.
            Assert.Equal(!signedIn, part.activeSelf);
            Assert.Equal(!signedIn, panelButton.enabled && image.enabled);
            Assert.Equal(signedIn, logins.SButtons.activeSelf);
            Assert.Equal(!signedIn, logins.Login1.activeSelf && logins.Login2.activeSelf && logins.Login3.activeSelf);
        }
    }

    [Fact]
    public void U9_StoreHoldsSollazoItemsAndKeepsPlatinum()
    {
        Build();
        EndRewards rewards = Rewards();
        Frames(1);
        Assert.Equal(Plat, Assert.Single(StoreInfo.Currencies).ItemId);
        // Three packs of 100, 225 and 500 platinum; six goods, all listed in the single category.
        Assert.Equal(new[] { "100_platinum", "225_platinum", "500_platinum" }, StoreInfo.CurrencyPacks.ConvertAll(p => p.ItemId));
        Assert.Equal(new[] { 100, 225, 500 }, StoreInfo.CurrencyPacks.ConvertAll(p => p.CurrencyAmount));
        List<string> goods = StoreInfo.Goods.ConvertAll(g => g.ItemId);
        Assert.Equal(6, goods.Count);
        Assert.Equal(new HashSet<string>(goods), new HashSet<string>(Assert.Single(StoreInfo.Categories).GoodItemIds));
        // Scene 2 with score 300 and time 60 pays 140. After scene 2 is reloaded, score 0 reaches
        // no tier and time 120 reaches only the bronze time tier for 10, which makes 150.
        rewards.UnlockRewards(300, 60);
        Level(2);
        rewards = Rewards();
        Frames(1);
        rewards.UnlockRewards(0, 120);
        Assert.Equal(150, Balance);
        // Buying a platinum pack here is expected to leave the balance at 150.
        StoreInventory.BuyItem(SollazoStore.ONEHUNDPLATINUM_PACK_PRODUCT_ID);
        Assert.Equal(150, Balance);
    }

    [Fact]
    public void U10_FirstRunSavesDefaultsAndSetsUpStoreAndPlayGames()
    {
        // A fresh process: the store not yet initialised.
        typeof(SoomlaStore).GetProperty("Initialized").SetValue(null, false);
        // The currencies are emptied too, so finding platinum again proves the store was set up
        // once more.
        StoreInfo.Currencies.Clear();
        Build();
        // Until the first frame runs, nothing is saved and Play Games is not the active social
        // platform.
        Assert.False(ES2.Exists(Key + "ShowOnScreen") || ES2.Exists(Key + "DE_W1_Total"));
        Assert.IsNotType<PlayGamesPlatform>(Social.Active);
        Frames(1);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.True(SoomlaStore.Initialized);
        Assert.Equal(Plat, StoreInfo.Currencies[0].ItemId);
        Assert.True(ES2.Load<bool>(Key + "ShowOnScreen"));
        Assert.Equal(0, ES2.Load<int>(Key + "DE_W1_Total"));
        // The changed values must survive loading scene 2, so the defaults are expected to be
        // written only when missing.
        ES2.Save(false, Key + "ShowOnScreen");
        ES2.Save(3, Key + "DE_W1_Total");
        Level(2);
        Frames(1);
        Assert.False(ES2.Load<bool>(Key + "ShowOnScreen"));
        Assert.Equal(3, ES2.Load<int>(Key + "DE_W1_Total"));
    }

    [Fact]
    public void C3_DarkEnergyOrbPaysAndStaysCollected()
    {
        Build();
        // The expected save keys for these orbs end in 1_1_1 and 1_1_2.
        Collect_Dark_Energy orb1 = LevelScene.Orb(new Vector3(2f, 0.5f, 0f), 1, 1);
        Collect_Dark_Energy orb2 = LevelScene.Orb(new Vector3(3f, 0.5f, 0f), 1, 2);
        Frames(1);
        // Signed in before collecting, so each orb should add one to the orb event.
        SignIn();
        uint events = Count(OrbEvent);
        // A second of running right passes both orbs. Each one hides its renderer, saves its flag,
        // adds 1 to the world and level totals and pays 10 platinum.
        Hold("Right", 1f);
        Assert.False(orb1.GetComponent<Renderer>().enabled || orb2.GetComponent<Renderer>().enabled);
        Assert.True(ES2.Load<bool>(Key + "Collect_Dark_Energy1_1_1") && ES2.Load<bool>(Key + "Collect_Dark_Energy1_1_2"));
        Assert.Equal(2, ES2.Load<int>(Key + "DE_W1_Total"));
        Assert.Equal(2, ES2.Load<int>(Key + "DE_W1L1_Total"));
        Assert.Equal(20, Balance);
        Assert.Equal(events + 2, Count(OrbEvent));

        // On the next load the player starts touching a collected orb and one not yet taken.
        Level(2);
        orb1 = LevelScene.Orb(new Vector3(0f, 0.5f, 0f), 1, 1);
        Collect_Dark_Energy orb3 = LevelScene.Orb(new Vector3(0.2f, 0.5f, 0f), 1, 3);
        Frames(1);
        // After one frame the orb collected earlier is hidden but not yet destroyed, and the new
        // orb is collected at once.
        Assert.True(orb1 != null && !orb1.GetComponent<Renderer>().enabled);
        Assert.False(orb3.GetComponent<Renderer>().enabled);
        // After 5 s both orbs are destroyed. Only orb 3 counts again, which takes the totals to 3
        // and the balance to 30.
        Seconds(5f);
        Assert.True(orb1 == null && orb3 == null);
        Assert.Equal(3, ES2.Load<int>(Key + "DE_W1_Total"));
        Assert.Equal(3, ES2.Load<int>(Key + "DE_W1L1_Total"));
        Assert.Equal(30, Balance);
    }
}
