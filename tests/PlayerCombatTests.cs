/*
 * Checks combat and pickups on a built level by pressing on-screen inputs and stepping frames:
 * shots, dash, shield, damage and respawn, stomps, knockback, health and atom pickups, and an
 * effect that detaches from its parent. Most tests call Build first and then let a frame pass
 * before pressing anything, so the level's objects have started; the effect test needs no player
 * and skips Build. The tests read shared state through Health, Hit and player, and they set fields
 * directly to put the player in a wanted case, such as energy, unlock flags and cooldown. The
 * static helpers at the end assemble pickups and enemies from primitives and fill in the fields
 * their components read.
 */
using UnityEngine;
using Xunit;

public class PlayerCombatTests : LevelTest
{
    [Fact]
    public void P9_Shoot()
    {
        Build();
        Frames(1);
        Touch.Press("Shoot");
        Frames(1);
        // Unity names instantiated copies with a "(Clone)" suffix, so the spawned shot is found by
        // its prefab name plus that suffix.
        GameObject shot = GameObject.Find("Shot(Clone)");
        Assert.NotNull(shot);
        // Energy starts at 10, as the unlock test asserts, and one shot costs one, leaving 9; the
        // slider must show the same value.
        Assert.Equal(9, Health.energy);
        Assert.Equal(9f, Health.energySlider.value);
        Frames(5);
        // The player stands at x 0 facing right, so after five more frames the shot must be past x
        // 0.3.
        Assert.True(shot.transform.position.x > 0.3f);
        Seconds(0.3f);
        // By 0.3 s the shot is deactivated with its collider off, so it can no longer hit. It is
        // destroyed only later, which the null comparison after 3 s detects through Unity's
        // overloaded equality.
        Assert.False(shot.activeSelf);
        Assert.False(shot.GetComponent<Collider>().enabled);
        Seconds(3f);
        Assert.True(shot == null);
    }

    [Fact]
    public void P9_ShotNeedsEnergyAndFollowsFacing()
    {
        Build();
        // Energy is zeroed after Build, so the first press is refused; two frames give any spawn
        // time to appear before the Find.
        Health.energy = 0;
        Frames(1);
        Touch.Press("Shoot");
        Frames(2);
        Assert.Null(GameObject.Find("Shot(Clone)"));
        Assert.Equal(0, Health.energy);

        // One unit of energy pays for exactly one shot, taking energy from 1 to 0. Left is held
        // for five frames first, so the player faces left when it fires.
        Health.energy = 1;
        Touch.Press("Left");
        Frames(5);
        Touch.Press("Shoot");
        Frames(1);
        GameObject shot = GameObject.Find("Shot(Clone)");
        // The spawn point is recorded so the check below measures travel of more than 0.3 to the
        // left.
        float from = shot.transform.position.x;
        Frames(5);
        Assert.True(shot.transform.position.x < from - 0.3f);
        Assert.Equal(0, Health.energy);
    }

    [Fact]
    public void P10_Dash()
    {
        Build();
        player.hasUnlockedDash = true;
        // The inspector's cooldown already spent (it starts at 3, i.e. 6 s into the level).
        player.dashTimer = 0f;
        Frames(1);
        Touch.Press("Dash");
        // The dash holds (3, 1) for about 0.4 s, 20 frames, on open ground.
        Frames(20);
        // The dash costs 5 energy, so 10 becomes 5, and the slider follows.
        Assert.Equal(5, Health.energy);
        Assert.Equal(5f, Health.energySlider.value);
        // From a standing height of 0.5, being past x 1 and above 0.85 shows that the dash carried
        // the player both right and up.
        Assert.True(player.transform.position.x > 1f);
        Assert.True(player.transform.position.y > 0.85f);

        // Into a wall it stops at the wall, and the dash ends there.
        Seconds(1f);
        // The wall is centred 1.1 ahead and is 1 wide, so its face is 0.6 ahead. With side rays
        // reaching 0.3, the player should stop 0.3 past x.
        float x = player.transform.position.x;
        LevelScene.Box("Wall", new Vector3(x + 1.1f, 1f, 0f), new Vector3(1f, 2f, 1f));
        // Energy and cooldown are reset so the second dash is allowed; it again takes energy from
        // 10 to 5.
        Health.energy = 10;
        player.dashTimer = 0f;
        Touch.Press("Dash");
        Frames(20);
        Assert.InRange(player.transform.position.x, x + 0.29f, x + 0.31f);
        Assert.Equal(0.5f, player.transform.position.y, 3);
        Assert.Equal(5, Health.energy);
    }

    [Fact]
    public void P10_P11_DashAndShieldNeedUnlockAndEnoughEnergy()
    {
        Build();
        // The cooldown is cleared so that only the locks and energy can refuse the presses.
        player.dashTimer = 0f;
        ShieldShot shield = player.ShieldShots.GetComponent<ShieldShot>();
        Frames(1);
        Touch.Press("Dash");
        Touch.Press("Shield");
        Frames(10);
        // Neither ability is unlocked yet, so energy stays at 10, the shield stays off and the
        // player never leaves x 0.
        Assert.Equal(10, Health.energy);
        Assert.False(shield.shieldisON);
        Assert.Equal(0f, player.transform.position.x);

        player.hasUnlockedDash = true;
        player.hasUnlockedBarrier = true;
        // The dash costs 5 in the dash test, yet with exactly 5 energy it is refused here, so the
        // check requires more than the cost.
        Health.energy = 5;
        Touch.Press("Dash");
        Frames(10);
        Assert.Equal(5, Health.energy);
        Assert.Equal(0f, player.transform.position.x);

        // The shield costs 4 (10 becomes 6 in the shield test); with exactly 4 energy it is
        // likewise refused.
        Health.energy = 4;
        Touch.Press("Shield");
        Frames(2);
        Assert.Equal(4, Health.energy);
        Assert.False(shield.shieldisON);
    }

    [Fact]
    public void P11_Shield()
    {
        Build();
        player.hasUnlockedBarrier = true;
        // Within the shield's reach but not touching the player's own collider.
        EnemyFlyerEasy flyer = Flyer(new Vector3(0.6f, 0.5f, 0f));
        ShieldShot shield = player.ShieldShots.GetComponent<ShieldShot>();
        Frames(1);
        // The shield's collider starts disabled, so it can hit only while switched on.
        Assert.False(shield.GetComponent<Collider>().enabled);
        Touch.Press("Shield");
        Frames(1);
        Assert.True(shield.shieldisON);
        Assert.True(shield.GetComponent<Collider>().enabled);
        Assert.True(shield.GetComponent<Renderer>().enabled);
        // Switching the shield on costs 4, so energy goes from 10 to 6.
        Assert.Equal(6, Health.energy);
        Assert.Equal(6f, Health.energySlider.value);
        Frames(4);
        // Within four frames the shield destroys the flyer and awards its ScoreWorth of 100, set
        // in Flyer. Health stays at 5, so the player took no damage.
        Assert.Equal(100f, Hit.score);
        Assert.True(flyer == null);
        Assert.Equal(5, Health.Health);
        // After 2 s the shield has switched itself off again, with its collider and renderer
        // disabled.
        Seconds(2f);
        Assert.False(shield.shieldisON);
        Assert.False(shield.GetComponent<Collider>().enabled);
        Assert.False(shield.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void P13_DamageStunDeathRespawn()
    {
        Build();
        Frames(1);
        // One damage takes health from 5 to 4 and stuns the player. While stunned, the held Right
        // must not move it, so x is still 0 after 0.4 s.
        Hit.Damage(1);
        Touch.Press("Right");
        Seconds(0.4f);
        Assert.Equal(4, Health.Health);
        Assert.Equal(CharacterState.STUNNED, player.State);
        Assert.Equal(0f, player.transform.position.x, 2);
        // Within the next second the stun wears off and the still-held Right carries the player
        // past x 1.
        Seconds(1f);
        Touch.Release("Right");
        Assert.True(player.transform.position.x > 1f);

        // Four damage with health at 4 reaches zero, which respawns the player inside the same
        // call: health is refilled to 5 and the position is back at the start before any frame
        // runs.
        Hit.Damage(4);
        Assert.Equal(5, Health.Health);
        Assert.Equal(new Vector3(0f, 0.5f, 0f), player.transform.position);
        // The player is still at 0.5 after 0.2 s, so the respawn point is standing ground rather
        // than a drop.
        Seconds(0.2f);
        Assert.Equal(0.5f, player.transform.position.y, 2);
    }

    [Fact]
    public void P14_Stomp()
    {
        Build();
        // Built after the player, as in the example, so the player's trigger message comes first.
        player.transform.position = new Vector3(0f, 2f, 0f);
        EnemyLocalEasy walker = LevelScene.Walker(new Vector3(0f, 0.3f, 0f), new Vector3(0f, 0.3f, 0f));
        Collider body = walker.GetComponent<Collider>();
        // Frames are stepped until the walker's collider switches off, which marks the stomp.
        // Time.time below 1 caps the loop, so a missed stomp cannot spin forever.
        while (body.enabled && Time.time < 1f)
        {
            Frames(1);
        }
        Frames(1);
        Assert.False(body.enabled);
        Assert.True(player.Velocity.y > 10f);
        // Health stays at 5, because landing on top is not a hit; the bounce sends the player up
        // faster than 10.
        Assert.Equal(5, Health.Health);
        // The stomped walker is destroyed a little later, by 0.6 s.
        Seconds(0.6f);
        Assert.True(walker == null);
    }

    [Fact]
    public void P14_BeetleStompOnlyBouncesThePlayer()
    {
        Build();
        // The player starts above the beetle and 0.5 to the side of its centre, so it falls onto
        // the beetle's body.
        player.transform.position = new Vector3(0.5f, 1.8f, 0f);
        EnemyMainEasy beetle = Beetle(new Vector3(0f, 0.5f, 0f));
        Collider body = beetle.GetComponent<Collider>();
        while (body.enabled && Time.time < 1f)
        {
            Frames(1);
        }
        // A beetle stomp only disables its collider and gives a weaker bounce, above 5. A second
        // later the beetle still exists and is visible, no score is given and health is unchanged.
        Assert.False(body.enabled);
        Assert.True(player.Velocity.y > 5f);
        Seconds(1f);
        Assert.True(beetle != null);
        Assert.True(beetle.GetComponent<Renderer>().enabled);
        Assert.Equal(0f, Hit.score);
        Assert.Equal(5, Health.Health);
    }

    [Fact]
    public void P14_SideTouchHurtsInsteadOfStomping()
    {
        // Walked into on either frame parity: a grounded player is not falling onto the enemy.
        for (int wait = 0; wait < 2; wait++)
        {
            // Each pass reloads level 2 before Build, so the second pass starts from a fresh
            // scene.
            LevelScene.Load(2, dataPath);
            Build();
            // The walker sits 2 to the right at ground height, so holding Right for 0.6 s walks
            // the player into its side.
            EnemyLocalEasy walker = LevelScene.Walker(new Vector3(2f, 0.3f, 0f), new Vector3(2f, 0.3f, 0f));
            Frames(1 + wait);
            Hold("Right", 0.6f);
            // Health going from 5 to 4 while the walker's collider stays on shows a hit rather
            // than a stomp.
            Assert.Equal(4, Health.Health);
            Assert.True(walker.GetComponent<Collider>().enabled);
        }
    }

    [Fact]
    public void P16_Knockback()
    {
        Build();
        Frames(1);
        // The coroutine runs on the player. true pushes it right and false pushes it left, each by
        // more than 0.8 within 0.6 s, and it ends back at height 0.5.
        player.StartCoroutine(player.SmallExplosionStart(true));
        Seconds(0.6f);
        Assert.True(player.transform.position.x > 0.8f);
        float x = player.transform.position.x;
        player.StartCoroutine(player.SmallExplosionStart(false));
        Seconds(0.6f);
        Assert.True(player.transform.position.x < x - 0.8f);
        Assert.Equal(0.5f, player.transform.position.y, 2);
    }

    [Fact]
    public void C1_FullHealthAndRespawner()
    {
        Build();
        // The full-health pickup sits 1.5 ahead and the respawner 3.5 ahead, so each half-second
        // of holding Right reaches the next one.
        GameObject full = Pickup<Collect_Full_Health>(new Vector3(1.5f, 0.5f, 0f));
        GameObject respawner = Pickup<CollectRespawner>(new Vector3(3.5f, 0.5f, 0f));
        // A respawner touched by something that isn't the player stays.
        GameObject other = Pickup<CollectRespawner>(new Vector3(8f, 0.5f, 0f));
        // The crate overlaps the far respawner, so that pickup is touched only by something that
        // is not the player.
        LevelScene.Box("Crate", new Vector3(8f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 1f), 0);
        // Health is lowered to 2 before each pickup so that the refill to 5 shows.
        Health.Health = 2;
        Frames(1);
        Hold("Right", 0.5f);
        Assert.Equal(5, Health.Health);
        Assert.True(full == null);
        Health.Health = 2;
        Hold("Right", 0.5f);
        Assert.Equal(5, Health.Health);
        Assert.True(respawner == null);
        // The far respawner, touched only by the crate, is still present.
        Assert.True(other != null);
    }

    [Fact]
    public void C2_CollectSingleHealth()
    {
        Build();
        // Nine atoms are spaced 0.5 apart from x 1 to x 5 (1 + 0.5 × 8), along the 1.5 s run.
        GameObject[] atoms = new GameObject[9];
        for (int i = 0; i < atoms.Length; i++)
        {
            atoms[i] = LevelScene.Atom(new GameObject("Atom"));
            atoms[i].transform.position = new Vector3(1f + 0.5f * i, 0.5f, 0f);
        }
        // Starting at health 1 and energy 0 makes each colour countable: every red atom adds one
        // health and every blue one adds one energy.
        Health.Health = 1;
        Health.energy = 0;
        Frames(1);
        int red = 0;
        // Tags are read after a frame, once each atom has picked its colour.
        foreach (GameObject atom in atoms)
        {
            red += atom.tag == "AtomRed" ? 1 : 0;
        }
        // At least one red atom is needed for the check to mean anything. At most 4 keeps 1 + red
        // at or below the full health of 5.
        Assert.InRange(red, 1, 4);
        Hold("Right", 1.5f);
        // For example, 2 red atoms give health 3 and energy 7.
        Assert.Equal(1 + red, Health.Health);
        Assert.Equal(atoms.Length - red, Health.energy);
        Assert.Equal(Health.energy, Health.energySlider.value);
        Assert.All(atoms, a => Assert.True(a == null));
    }

    [Fact]
    public void C2_AtomIsRedOneInFiveElseBlue()
    {
        Build();
        // A bare Atom prefab gets a Glow child, the component and a sprite renderer, and the red
        // overlay is set to plain red so the tint can be compared.
        GameObject prefab = EngineHost.Prefab("Atom");
        LevelScene.Child("Glow", prefab);
        Collect_Single_Health single = prefab.AddComponent<Collect_Single_Health>();
        single.spriteAtom = prefab.AddComponent<SpriteRenderer>();
        single.overlayRedAtom = Color.red;
        Frames(1);
        // 2000 copies give a large sample for the colour ratio.
        GameObject[] atoms = new GameObject[2000];
        for (int i = 0; i < atoms.Length; i++)
        {
            atoms[i] = (GameObject)Object.Instantiate(prefab);
        }
        Frames(1);
        int red = 0;
        foreach (GameObject atom in atoms)
        {
            bool isRed = atom.tag == "AtomRed";
            red += isRed ? 1 : 0;
            // Each copy is tagged red or blue, and its Glow child carries the same tag. Only red
            // atoms take the overlay colour; blue ones stay white.
            Assert.Equal(isRed ? "AtomRed" : "AtomBlue", atom.tag);
            Assert.Equal(atom.tag, atom.transform.Find("Glow").gameObject.tag);
            Assert.Equal(isRed ? Color.red : Color.white, atom.GetComponent<SpriteRenderer>().color);
        }
        // 1 in 5 of 2000 is 400; 1 in 4 would give about 500.
        Assert.InRange(red, 340, 460);
    }

    [Fact]
    public void C4_BasicShotDestroy()
    {
        // The effect starts as a child 0.5 above an enemy at (3, 1, 0), with a 0.5 s particle
        // duration.
        GameObject enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(3f, 1f, 0f);
        GameObject boom = LevelScene.Child("Boom", enemy, new Vector3(0f, 0.5f, 0f));
        boom.AddComponent<ParticleSystem>().duration = 0.5f;
        boom.AddComponent<BasicShotDestroy>();
        Frames(1);
        // After one frame the effect has left its parent but kept its world position of (3, 1.5,
        // 0), and its particles are playing.
        Assert.Null(boom.transform.parent);
        Assert.Equal(new Vector3(3f, 1.5f, 0f), boom.transform.position);
        Assert.True(boom.GetComponent<ParticleSystem>().isPlaying);
        // Destroying the enemy must not take the detached effect with it. The effect still exists
        // at 0.3 s and is gone by 0.6 s, after its 0.5 s duration.
        Object.Destroy(enemy);
        Seconds(0.3f);
        Assert.True(boom != null);
        Seconds(0.3f);
        Assert.True(boom == null);
    }

    /// <summary>
    /// Builds an empty object at the given point and adds a 0.4 by 0.4 trigger before attaching the
    /// pickup component T; the object's name is T's name.
    /// </summary>
    static GameObject Pickup<T>(Vector3 at) where T : Component
    {
        GameObject pickup = new GameObject(typeof(T).Name);
        pickup.transform.position = at;
        LevelScene.Trigger(pickup, new Vector3(0.4f, 0.4f, 1f));
        pickup.AddComponent<T>();
        return pickup;
    }

    /// <summary>
    /// Builds a 0.4 trigger box tagged Enemy with a sprite renderer and an EnemyFlyerEasy. It fills
    /// in 1 damage, a score of 100, a death effect, an atom drop and both animation vectors.
    /// </summary>
    static EnemyFlyerEasy Flyer(Vector3 at)
    {
        GameObject go = LevelScene.Box("EnemyFlyerEasy", at, new Vector3(0.4f, 0.4f, 1f), 0);
        go.tag = "Enemy";
        go.GetComponent<Collider>().isTrigger = true;
        go.AddComponent<SpriteRenderer>();
        EnemyFlyerEasy flyer = go.AddComponent<EnemyFlyerEasy>();
        flyer.EnemyDmg = 1;
        flyer.ScoreWorth = 100f;
        flyer.DeathType = LevelScene.Effect("Boom");
        flyer.ItemDrop = LevelScene.Atom(EngineHost.Prefab("Atom"));
        flyer.animationRIGHT = flyer.animationLEFT = Vector3.one;
        return flyer;
    }

    /// <summary>
    /// Builds a 0.6 by 1 trigger box tagged Enemy. Its feet and head rays reach 0.5, half its
    /// height, and its side rays reach 0.3, half its width; it is worth 100 and deals 1 damage.
    /// </summary>
    static EnemyMainEasy Beetle(Vector3 at)
    {
        GameObject go = LevelScene.Box("EnemyMainEasy", at, new Vector3(0.6f, 1f, 1f), 0);
        go.tag = "Enemy";
        go.GetComponent<Collider>().isTrigger = true;
        go.AddComponent<SpriteRenderer>();
        EnemyMainEasy beetle = go.AddComponent<EnemyMainEasy>();
        beetle.backgroundLayer = LevelScene.Background;
        beetle.feetColliders = new RaycastCollider[] { LevelScene.Ray(0f, 0f, RC_Direction.DOWN, 0.5f) };
        beetle.headColliders = new RaycastCollider[] { LevelScene.Ray(0f, 0f, RC_Direction.UP, 0.5f) };
        beetle.sides = new RaycastCollider[] { LevelScene.Ray(0f, 0f, RC_Direction.RIGHT, 0.3f), LevelScene.Ray(0f, 0f, RC_Direction.LEFT, 0.3f) };
        beetle.ScoreWorth = 100f;
        beetle.dmgammount = 1;
        return beetle;
    }
}
