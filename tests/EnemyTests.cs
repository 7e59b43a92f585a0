/*
 * Tests the enemy scripts inside a built level. Each test calls Build, places enemies assembled by
 * the helper builders, and advances time with Frames and Seconds. It then checks positions,
 * facing, Health.Health, Hit.score and how many copies of marker prefabs appeared. The nested Made
 * component records clone counts in a static dictionary, which the constructor empties before each
 * test. Marker attaches Made to a prefab so that Copies can report how many drops, explosions,
 * jellies or shots were spawned. Where an enemy's random draws matter, Random.InitState is called
 * before the first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : LevelTest
{
    /// <summary>
    /// Counts the copies made of the prefab it sits on, by the copy's name.
    /// </summary>
    class Made : MonoBehaviour
    {
        /// <summary>
        /// Keyed by the woken object's name. Copies reads only keys ending in (Clone), so a woken
        /// object without that suffix is stored under a key that is never read.
        /// </summary>
        public static readonly Dictionary<string, int> Count = new Dictionary<string, int>();

        void Awake()
        {
            // The count is chained through the running total. For example, the third Boom(Clone)
            // to wake strips to Boom, Copies("Boom") reads 2 from the Boom(Clone) key, and 3 is
            // stored back under that key.
            Count[name] = Copies(name.Replace("(Clone)", "")) + 1;
        }
    }

    public EnemyTests()
    {
        // The dictionary is static while xUnit creates a new instance for each test. Without this
        // clear, counts from earlier tests would leak into Copies.
        Made.Count.Clear();
    }

    static int Copies(string prefab)
    {
        int n;
        Made.Count.TryGetValue(prefab + "(Clone)", out n);
        return n;
    }

    static GameObject Marker(string name)
    {
        GameObject prefab = EngineHost.Prefab(name);
        // Made goes on the prefab before any copy exists, so each later Instantiate of it carries
        // the counter. The Copies assertions rest on this.
        prefab.AddComponent<Made>();
        return prefab;
    }

    static GameObject Body(string name, Vector3 position, GameObject parent = null)
    {
        // With a parent, the body is created through LevelScene.Child. Flower uses this so that E3
        // can check destruction through the flower's root.
        GameObject go = parent == null ? new GameObject(name) : LevelScene.Child(name, parent);
        go.tag = "Enemy";
        go.transform.position = position;
        // Every enemy body gets the same 0.6 by 0.6 trigger box. The beetle's SpriteRenderer is
        // the Renderer that E4 later finds disabled.
        LevelScene.Trigger(go, new Vector3(0.6f, 0.6f, 1f));
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// The player's own shot, landing where the target stands.
    /// </summary>
    void ShootAt(Component target)
    {
        Object.Instantiate(player.Shot, target.transform.position, Quaternion.identity);
    }

    EnemyFlyerEasy Flyer(Vector3 position)
    {
        EnemyFlyerEasy flyer = Body("Flyer", position).AddComponent<EnemyFlyerEasy>();
        flyer.ItemDrop = Marker("Drop");
        flyer.DeathType = Marker("Boom");
        flyer.EnemyDmg = 1;
        flyer.ScoreWorth = 50;
        // These are the localScale values E2 expects: x becomes -1 while the flyer chases left and
        // 1 while it backs off to the right.
        flyer.animationRIGHT = new Vector3(1, 1, 1);
        flyer.animationLEFT = new Vector3(-1, 1, 1);
        return flyer;
    }

    /// <summary>
    /// A flower under its root, with P1..P3 above it and its ammo spawn on top.
    /// </summary>
    EnemyFlower Flower(Vector3 position)
    {
        GameObject flower = Body("Flower", position, new GameObject("FlowerRoot"));
        for (int i = 1; i <= 3; i++)
        {
            // The offsets give P1, P2 and P3 x values of -1, 0 and 1 at y 2, so P2 is straight
            // above the flower. E3 checks that a shot's second end is P2.
            LevelScene.Child("P" + i, flower, new Vector3(i - 2, 2f, 0f));
        }
        EnemyFlower enemy = flower.AddComponent<EnemyFlower>();
        // The spawn point sits 0.6 above the flower. With the flower at y 0.5, a shot starts at
        // 1.1, so E3's check of y > 1.1 means the shot has risen.
        enemy.Ammospawn = LevelScene.Child("Spawn", flower, new Vector3(0f, 0.6f, 0f));
        enemy.Ammo = EngineHost.Prefab("Ammo");
        LevelScene.Trigger(enemy.Ammo, new Vector3(0.3f, 0.3f, 1f));
        enemy.Ammo.AddComponent<Ammo3D>().EnemyDmg = 1;
        // Unlike the Marker prefabs, this prefab also needs a trigger and an Ammo3D. Made is
        // therefore added by hand, which lets Copies("Ammo") count the flower's shots.
        enemy.Ammo.AddComponent<Made>();
        enemy.ItemDrop = Marker("Drop");
        enemy.DeathType = Marker("Boom");
        enemy.ScoreWorth = 30;
        return enemy;
    }

    EnemyMainEasy Beetle(Vector3 position, float direction)
    {
        GameObject go = Body("Beetle", position);
        EnemyMainEasy beetle = go.AddComponent<EnemyMainEasy>();
        // The input component is fetched right after EnemyMainEasy is added, so that AddComponent
        // call must supply it. A direction of -1 starts the beetle walking left, which E4 confirms
        // when x falls below 1.5.
        go.GetComponent<EnemyMainEasyInput>().direction = direction;
        beetle.backgroundLayer = LevelScene.Background;
        beetle.passThroughLayer = LevelScene.PassThrough;
        beetle.climableLayer = LevelScene.Climbable;
        beetle.feetColliders = new RaycastCollider[] { LevelScene.Ray(-0.2f, 0f, RC_Direction.DOWN, 0.3f), LevelScene.Ray(0.2f, 0f, RC_Direction.DOWN, 0.3f) };
        beetle.headColliders = new RaycastCollider[] { LevelScene.Ray(0f, 0f, RC_Direction.UP, 0.3f) };
        beetle.sides = new RaycastCollider[] { LevelScene.Ray(0f, 0f, RC_Direction.RIGHT, 0.3f), LevelScene.Ray(0f, 0f, RC_Direction.LEFT, 0.3f) };
        beetle.ItemDrop = Marker("Drop");
        beetle.DeathType = Marker("Boom");
        beetle.dmgammount = 1;
        beetle.ScoreWorth = 100;
        return beetle;
    }

    BossMushroom Boss(Vector3 position)
    {
        GameObject go = Body("Boss", position);
        for (int i = 1; i <= 4; i++)
        {
            // The offsets place P1 to P4 at x -2, -1, 0 and 1 beside the boss. E5 checks that a
            // jelly appears at P1.
            LevelScene.Child("P" + i, go, new Vector3(i - 3, 0f, 0f));
        }
        BossMushroom boss = go.AddComponent<BossMushroom>();
        boss.AmmoSpawnPoint = LevelScene.Child("AmmoSpawn", go, new Vector3(0f, 1f, 0f));
        boss.MushroomJelly = Marker("Jelly");
        boss.MainAmmo = Marker("BossAmmo");
        boss.ItemDrop = Marker("Drop");
        boss.DeathType = Marker("Boom");
        boss.bossmusic = new AudioClip();
        // With two hit points, E5 sees one shot take the boss to 1 and the next landed shot end
        // the fight.
        boss.EnemyHP = 2;
        boss.ScoreWorth = 1000;
        return boss;
    }

    AmmoSimpleCannon Cannon(Vector3 position, Vector3 endpoint)
    {
        AmmoSimpleCannon cannon = Body("Cannon", position).AddComponent<AmmoSimpleCannon>();
        // An endpoint equal to the position keeps the cannon shot in place. E6 uses this for the
        // target it shoots down.
        cannon.endpoint = endpoint;
        cannon.DeathType = Marker("Boom");
        return cannon;
    }

    /// <summary>
    /// A flower's shot with three end points 2 units left of, above and right of it.
    /// </summary>
    Ammo3D Ammo(Vector3 position)
    {
        GameObject go = new GameObject("Ammo");
        go.transform.position = position;
        LevelScene.Trigger(go, new Vector3(0.3f, 0.3f, 1f));
        Ammo3D ammo = go.AddComponent<Ammo3D>();
        ammo.EnemyDmg = 1;
        ammo.AmmoEnd = new GameObject("End1").transform;
        ammo.AmmoEnd.position = position + new Vector3(-2f, 0f, 0f);
        ammo.AmmoEnd2 = new GameObject("End2").transform;
        ammo.AmmoEnd2.position = position + new Vector3(0f, 2f, 0f);
        ammo.AmmoEnd3 = new GameObject("End3").transform;
        ammo.AmmoEnd3.position = position + new Vector3(2f, 0f, 0f);
        return ammo;
    }

    [Fact]
    public void E1_EnemyLocalEasy_PatrolsHurtsAndDies()
    {
        Build();
        EnemyLocalEasy walker = LevelScene.Walker(new Vector3(4f, 0.3f, 0f), new Vector3(0f, 0.3f, 0f));
        Frames(1);
        Seconds(1f);
        // The last argument is xUnit's decimal precision, so x must round to 2.0 at one decimal
        // place. After one second the walker has moved from 4 toward 0 and faces left.
        Assert.Equal(2f, walker.transform.position.x, 1);
        Assert.Equal(-1f, walker.transform.localScale.x);
        // At 2.5 s the walker is back near x 1 facing right, and it has cost the player one point
        // of health.
        Seconds(1.5f);
        Assert.Equal(4, Health.Health);
        Assert.Equal(1f, walker.transform.position.x, 1);
        Assert.Equal(1f, walker.transform.localScale.x);

        // After being killed from below, the walker hides its renderer and collider by the next
        // frame and is destroyed within half a second.
        walker.KillFromBelow(1f);
        Frames(1);
        Assert.False(walker.GetComponent<Renderer>().enabled);
        Assert.False(walker.GetComponent<Collider>().enabled);
        Seconds(0.5f);
        Assert.True(walker == null);
    }

    [Fact]
    public void E2_EnemyFlyerEasy_ChasesHurtsBacksOffDiesToShot()
    {
        Build();
        EnemyFlyerEasy flyer = Flyer(new Vector3(1f, 0.8f, 0f));
        Frames(1);
        Seconds(0.3f);
        Assert.True(flyer.transform.position.x < 0.9f);
        Assert.Equal(-1f, flyer.transform.localScale.x);
        Seconds(0.6f);
        Assert.Equal(4, Health.Health);
        Seconds(0.5f);
        // After its hit, the flyer retreats to the right. Health staying at 4 shows that it does
        // not strike again while backing off.
        Assert.True(flyer.transform.position.x > 0.7f);
        Assert.Equal(1f, flyer.transform.localScale.x);
        Assert.Equal(4, Health.Health);

        // The kill adds the flyer's ScoreWorth of 50 to the score and spawns exactly one
        // explosion.
        Touch.Press("Shoot");
        Seconds(0.3f);
        Assert.True(flyer == null);
        Assert.Equal(50f, Hit.score);
        Assert.Equal(1, Copies("Boom"));
    }

    [Fact]
    public void E3_EnemyFlower_FiresEachCycleAndDiesToShot()
    {
        Build();
        EnemyFlower flower = Flower(new Vector3(0.9f, 0.5f, 0f));
        GameObject root = flower.transform.parent.gameObject;
        Frames(1);
        // At 0.4 s the flower is in its Fire animation but has not spawned a shot. By 0.6 s one
        // shot exists and the flag is cleared.
        Seconds(0.4f);
        Assert.Equal(0, Copies("Ammo"));
        Assert.True(flower.anim.GetBool("Fire"));
        Seconds(0.2f);
        Assert.Equal(1, Copies("Ammo"));
        Assert.False(flower.anim.GetBool("Fire"));
        Ammo3D ammo = GameObject.Find("Ammo(Clone)").GetComponent<Ammo3D>();
        Assert.Same(flower.transform.Find("P2"), ammo.AmmoEnd2);
        Assert.True(ammo.transform.position.y > 1.1f);
        // By 3.1 s a second shot exists. Health still at 5 shows that neither shot reached the
        // player.
        Seconds(2.5f);
        Assert.Equal(2, Copies("Ammo"));
        Assert.Equal(5, Health.Health);

        Touch.Press("Shoot");
        Seconds(0.3f);
        Assert.True(root == null);
        Assert.Equal(30f, Hit.score);
        Assert.Equal(1, Copies("Boom"));
        Assert.Contains(Copies("Drop"), new[] { 3, 5 });
    }

    [Fact]
    public void E4_EnemyMainEasy_WalksTurnsHopsAndDiesToShots()
    {
        Build();
        GameObject wall = new GameObject("Wall");
        wall.tag = "EnemyWall";
        wall.transform.position = new Vector3(5f, 0.5f, 0f);
        LevelScene.Trigger(wall, new Vector3(0.2f, 2f, 1f));
        EnemyMainEasy beetle = Beetle(new Vector3(2.5f, 0.3f, 0f), -1f);
        // The seed is set after the beetle is built but before its first frame, because the other
        // E4 test finds Enraged already decided right after that frame. Seed 1 gives a calm beetle
        // and seed 3 an enraged one.
        Random.InitState(1);
        Frames(1);
        Seconds(0.3f);
        Assert.True(beetle.transform.position.x < 1.5f);
        Seconds(0.3f);
        Assert.Equal(4, Health.Health);
        // By 0.6 s the beetle has hit the player and turned to direction 1. By 1.8 s it has
        // reached the EnemyWall at x 5 and turned back to -1.
        Assert.Equal(1f, beetle.GetComponent<EnemyMainEasyInput>().direction);
        Seconds(1.2f);
        Assert.Equal(-1f, beetle.GetComponent<EnemyMainEasyInput>().direction);
        Assert.InRange(beetle.transform.position.x, 4.5f, 5.1f);
        Assert.False(beetle.Enraged);

        // The first shot lowers EnemyHP to 2 and lifts the beetle above y 0.5. Three shots in all
        // kill it, giving score 100, one explosion and one drop, and the body is hidden before it
        // is destroyed.
        ShootAt(beetle);
        Seconds(0.1f);
        Assert.Equal(2, beetle.EnemyHP);
        Assert.True(beetle.transform.position.y > 0.5f);
        ShootAt(beetle);
        Seconds(0.2f);
        ShootAt(beetle);
        Frames(2);
        Assert.Equal(100f, Hit.score);
        Assert.Equal(1, Copies("Boom"));
        Assert.Equal(1, Copies("Drop"));
        Assert.False(beetle.GetComponent<Renderer>().enabled);
        Seconds(0.5f);
        Assert.True(beetle == null);
    }

    [Fact]
    public void E4_EnragedBeetleHitsHarderAndAlwaysDrops()
    {
        Build();
        EnemyMainEasy beetle = Beetle(new Vector3(2.5f, 0.3f, 0f), -1f);
        Random.InitState(3);
        Frames(1);
        Assert.True(beetle.Enraged);
        float speed = beetle.movement.runSpeed;
        Seconds(0.6f);
        // The enraged beetle's hit takes Health from 5 to 3, against 5 to 4 for the calm beetle.
        Assert.Equal(3, Health.Health);
        ShootAt(beetle);
        Seconds(0.2f);
        // Being shot triples its run speed. Two shots kill it for 150 points, not its ScoreWorth
        // of 100.
        Assert.Equal(3 * speed, beetle.movement.runSpeed);
        ShootAt(beetle);
        Frames(2);
        Assert.Equal(150f, Hit.score);
        Assert.Equal(1, Copies("Drop"));
    }

    [Fact]
    public void E5_BossMushroom_RunsItsCycleWhenReenabledAndDies()
    {
        Build();
        BossMushroom boss = Boss(new Vector3(5f, 1f, 0f));
        AudioSource music = Camera.main.GetComponent<AudioSource>();
        Frames(1);
        Seconds(0.7f);
        // Issue 14, find 1: the fight runs from the first load; Start restarts it, not stops it.
        Assert.Same(boss.bossmusic, music.clip);
        Assert.True(boss.cantakedmg);

        // Toggling the object, with the clip cleared in between, checks that the fight restarts:
        // within 0.7 s the boss music is set and playing again.
        boss.gameObject.SetActive(false);
        music.clip = null;
        boss.gameObject.SetActive(true);
        Seconds(0.7f);
        Assert.Same(boss.bossmusic, music.clip);
        Assert.True(music.isPlaying);
        Assert.True(boss.cantakedmg);
        ShootAt(boss);
        Frames(1);
        Assert.Equal(1, boss.EnemyHP);
        Seconds(1f);
        // One second after the hit, the boss has spawned a jelly at P1 and cannot be hurt, so the
        // next shot leaves EnemyHP at 1.
        Assert.Equal(1, Copies("Jelly"));
        Assert.Equal(boss.transform.Find("P1").position, GameObject.Find("Jelly(Clone)").transform.position);
        Assert.False(boss.cantakedmg);
        ShootAt(boss);
        Frames(1);
        Assert.Equal(1, boss.EnemyHP);

        Seconds(2.5f);
        // After 2.5 s more, the boss can be hurt again. The killing shot scores 1000 and gives 3
        // or 5 drops, and within 1.3 s there are 13 explosions in all and the boss is destroyed.
        Assert.True(boss.cantakedmg);
        ShootAt(boss);
        Frames(1);
        Assert.Equal(1000f, Hit.score);
        Assert.Contains(Copies("Drop"), new[] { 3, 5 });
        Seconds(1.3f);
        Assert.Equal(13, Copies("Boom"));
        Assert.True(boss == null);
    }

    [Fact]
    public void E6_AmmoSimpleCannon_WaitsFliesHurtsAndIsShotDown()
    {
        Build();
        AmmoSimpleCannon hitter = Cannon(new Vector3(6f, 0.5f, 0f), new Vector3(-10f, 0.5f, 0f));
        AmmoSimpleCannon target = Cannon(new Vector3(3f, 3f, 0f), new Vector3(3f, 3f, 0f));
        AmmoSimpleCannon flier = Cannon(new Vector3(3f, 5f, 0f), new Vector3(20f, 5f, 0f));
        Frames(1);
        // The target needs two shots: it survives the first and is gone, with one explosion, after
        // the second.
        ShootAt(target);
        Seconds(0.2f);
        Assert.True(target != null);
        ShootAt(target);
        Seconds(0.2f);
        Assert.True(target == null);
        Assert.Equal(1, Copies("Boom"));

        Seconds(1.5f);
        // At 1.9 s the hitter is still at x 6, so cannon shots wait before flying. By 2.4 s the
        // flier is between x 5 and 7.
        Assert.Equal(6f, hitter.transform.position.x);
        Seconds(0.5f);
        Assert.InRange(flier.transform.position.x, 5f, 7f);
        Seconds(0.5f);
        // By 2.9 s the hitter has reached the player, taking Health from 5 to 3, and exploded. The
        // flier, which hits nothing, is still alive at 5.7 s and gone by 6.1 s.
        Assert.True(hitter == null);
        Assert.Equal(3, Health.Health);
        Assert.Equal(2, Copies("Boom"));
        Seconds(2.8f);
        Assert.True(flier != null);
        Seconds(0.4f);
        Assert.True(flier == null);
    }

    [Fact]
    public void E7_Ammo3D_DriftsHurtsExpiresAndDiesToShot()
    {
        Build();
        Ammo3D drifter = Ammo(new Vector3(5f, 3f, 0f));
        Ammo3D hitter = Ammo(new Vector3(0.5f, 0.5f, 0f));
        // All three ends point at the player, so the hitter flies into the player whichever end
        // chance picks.
        hitter.AmmoEnd = hitter.AmmoEnd2 = hitter.AmmoEnd3 = player.transform;
        Ammo3D target = Ammo(new Vector3(5f, 7f, 0f));
        target.decayTimer = 30f;
        Frames(1);
        ShootAt(target);
        Seconds(0.2f);
        Transform[] ends = { drifter.AmmoEnd, drifter.AmmoEnd2, drifter.AmmoEnd3 };
        for (int i = 0; i < 3; i++)
        {
            float d = Vector3.Distance(drifter.transform.position, ends[i].position);
            // chance runs from 1 to 3 and picks the end at index chance - 1. Every end starts 2
            // units away, so after 0.2 s only the chosen end is nearer than 1.9 and the others are
            // farther than 2.
            Assert.True(i == drifter.chance - 1 ? d < 1.9f : d > 2f);
        }
        Assert.True(target == null);
        Assert.True(hitter == null);
        Assert.Equal(4, Health.Health);
        Seconds(0.2f);
        Assert.True(drifter == null);
    }

    [Fact]
    public void E8_EnemyDmg_HurtsAHitBoxOnEnter()
    {
        Build();
        GameObject hazard = LevelScene.Box("Spikes", new Vector3(1.5f, 0.3f, 0f), new Vector3(0.4f, 1f, 1f));
        hazard.GetComponent<BoxCollider>().isTrigger = true;
        hazard.AddComponent<Enemy_Dmg>().power_lvl = 2;
        Frames(1);
        Assert.Equal(5, Health.Health);
        // Walking right for 0.4 s takes the player into the spikes, and power_lvl 2 takes Health
        // from 5 to 3. Another second inside costs nothing, so damage happens only on entering.
        Hold("Right", 0.4f);
        Assert.Equal(3, Health.Health);
        Seconds(1f);
        Assert.Equal(3, Health.Health);
    }

    [Fact]
    public void E3_E5_DropChanceTwoGivesFiveDrops()
    {
        // Issue 5: the int draw from 1 up to 2 is always 1, so both take the five-drop branch.
        Build();
        BossMushroom boss = Boss(new Vector3(5f, 3f, 0f));
        boss.DropChance = 2f;
        EnemyFlower flower = Flower(new Vector3(-5f, 3f, 0f));
        flower.DropChance = 2f;
        Frames(1);
        boss.Kill();
        Frames(1);
        // Copies keeps counting across both kills, so the flower's five drops take the total from
        // 5 to 10.
        Assert.Equal(5, Copies("Drop"));
        flower.Kill();
        Frames(1);
        Assert.Equal(10, Copies("Drop"));
    }
}
