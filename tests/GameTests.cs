/*
 * Plays the game's scene frame by frame and checks movement, jumping, shooting, enemies, coins,
 * the shop, the HUD, the camera, the spawner and level objects against expected numbers. xUnit
 * builds a new instance for each test, so the constructor runs every time: it seeds Random, clears
 * the static Input state and reloads the scene. Tests then set Input fields and advance time with
 * Run, RunUntil or Press. Input, Random and the scene are static and shared, which is why parallel
 * runs are turned off for the assembly. Spawns and removals are detected by object names such as
 * "Bullet(Clone)".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the game does, played on example/'s scene; the turret is taken out unless a test is about it.
public class GameTests
{
    /// <summary>
    /// Reassigned by every Load. After a death and respawn it still refers to the old player, so
    /// the death test looks up the new one.
    /// </summary>
    PlayerController player;
    Rigidbody2D body;
    /// <summary>
    /// Time.time after Load's single frame. Timing asserts measure from here, for example the
    /// turret's first shot between 2 and 2.04 seconds later.
    /// </summary>
    float start;

    public GameTests()
    {
        // A fixed seed keeps spawn positions and turret spread the same on every run. Held keys
        // and axes are static, so clearing them stops one test's input leaking into the next.
        Random.InitState(1);
        Input.held.Clear();
        Input.axes.Clear();
        // RunsWithTheAxisAndFacesTheMouse moves the mouse from x 3 to x -3 and expects the player
        // to turn to face left.
        Input.mousePosition = new Vector3(3, 0, 0);
        // Turret and spawner are removed by default. Tests about them call Load again with a
        // shorter list.
        Load("GunTurret", "Spawner");
    }

    // Loads scene 0 afresh without the named objects; the turret's first shot, fired in the first frame, is removed.
    void Load(params string[] without)
    {
        Level.Load();
        // Player and body are found before anything is destroyed or stepped, so they always refer
        // to the freshly loaded player.
        player = GameObject.Find("Player").GetComponent<PlayerController>();
        body = player.GetComponent<Rigidbody2D>();
        foreach (var name in without)
        {
            Object.Destroy(GameObject.Find(name));
        }
        Run(1);
        Object.Destroy(GameObject.Find("EnemyBullet(Clone)"));
        // Taken after the one frame Run(1) adds, so timings count from the scene as it was left.
        start = Time.time;
    }

    /// <summary>
    /// 10 frames at speed 5 move the player about 1 unit in RunsWithTheAxisAndFacesTheMouse. That
    /// fits 0.02 seconds a frame, which also matches the 0.04-second slack in timing asserts.
    /// </summary>
    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
    }

    /// <summary>
    /// done is checked before each step, so no frame runs if it already holds. After 1000 frames
    /// the final assert fails the test instead of looping forever.
    /// </summary>
    static void RunUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Engine.Step();
        }
        Assert.True(done());
    }

    /// <summary>
    /// The key is held for one frame and released for the next, so two frames pass and the key is
    /// up again before any later Press. The shop tests rely on each call buying at most once.
    /// </summary>
    static void Press(string key)
    {
        Input.held.Add(key);
        Run(1);
        Input.held.Remove(key);
        Run(1);
    }

    /// <summary>
    /// angle is degrees about z. Projectiles are spawned at 180 so their right axis points to -x,
    /// toward a player standing to their left.
    /// </summary>
    static T Spawn<T>(GameObject prefab, float x, float y, float angle = 0) where T : Component =>
        Object.Instantiate(prefab, new Vector2(x, y), Quaternion.Euler(0, 0, angle)).GetComponent<T>();

    /// <summary>
    /// Only root objects are searched, and names must match exactly.
    /// </summary>
    static int Count(string name) => SceneManager.GetActiveScene().GetRootGameObjects().Count(o => o.name == name);

    /// <summary>
    /// Gives the unsigned angle between two vectors, in degrees, as atan2(cross, dot), from 0 to
    /// 180. For (1,0) and (0,1), cross is 1 and dot is 0, giving 90.
    /// </summary>
    static float Angle(Vector2 a, Vector2 b) => Mathf.Abs(Mathf.Atan2(a.x * b.y - a.y * b.x, a.x * b.x + a.y * b.y)) * Mathf.Rad2Deg;

    /// <summary>
    /// The mouse value is stored as the target's offset from the camera, so tests can aim at an
    /// enemy however far the camera has followed the player.
    /// </summary>
    static void Aim(Vector3 at) => Input.mousePosition = at - Camera.main.transform.position;

    [Fact]
    public void RunsWithTheAxisAndFacesTheMouse()
    {
        Input.axes["Horizontal"] = 1;
        Run(10);
        // Axis 1 gives a run speed of 5, which the animator's Speed mirrors.
        Assert.Equal(5, body.velocity.x);
        Assert.Equal(5, player.animator.GetFloat("Speed"));
        Assert.InRange(player.transform.position.x, 0.9f, 1.1f);

        var visual = player.GetComponent<PlayerVisual>();
        // With the mouse on the left, the player turns, and the arm sorting orders swap so the far
        // arm draws behind.
        Input.mousePosition = new Vector3(-3, 0, 0);
        Run(1);
        Assert.False(player.facingRight);
        Assert.True(player.transform.right.x < 0);
        Assert.Equal(1, visual.LeftArm.sortingOrder);
        Assert.Equal(-2, visual.MagicArm.sortingOrder);
    }

    [Fact]
    public void JumpsFromTheGroundAndOnlyAgainWithAnExtraJump()
    {
        // Five frames let the player settle on the ground before jumping.
        Run(5);
        Assert.True(player.animator.GetBool("IsGrounded"));
        Press("space");
        Run(10);
        Assert.False(player.animator.GetBool("IsGrounded"));
        var falling = body.velocity.y;
        // Without extra jumps, a press in the air adds no lift, so the vertical speed keeps
        // falling.
        Press("space");
        Assert.True(body.velocity.y < falling);

        player.extraJumpsValue = 1;
        // Waits for a landing that refills extraJumps from extraJumpsValue.
        RunUntil(() => player.isGrounded && player.extraJumps == 1);
        Press("space");
        Run(10);
        Press("space");
        Assert.Equal(0, player.extraJumps);
        // The air jump uses the one extra jump and sets an upward speed of about 7.5 to 8.
        Assert.InRange(body.velocity.y, 7.5f, 8);
    }

    [Fact]
    public void ShootsTowardTheMouseOnceEachAttackSpeed()
    {
        Input.mousePosition = new Vector3(4, 5, 0);
        Input.held.Add("Fire1");
        Run(1);
        var fired = Time.time;
        Run(1);
        var bullet = GameObject.Find("Bullet(Clone)");
        // Measured from the bullet's position, so the velocity must point from the muzzle to the
        // mouse, not from the player.
        var toMouse = (Vector2)(Camera.main.ScreenToWorldPoint(Input.mousePosition) - bullet.transform.position);
        Assert.InRange(Angle(bullet.GetComponent<Rigidbody2D>().velocity, toMouse), 0, 0.1f);

        RunUntil(() => Count("Bullet(Clone)") == 2);
        // The default AttackSpeed is 0.5 (see the shop refusal test), so the second bullet comes
        // 0.5 seconds after the first, plus up to three frames.
        Assert.InRange(Time.time - fired, 0.5f, 0.56f);
        Assert.InRange(bullet.GetComponent<Claw>().sr.material.color.a, 0.4f, 0.6f);
        Input.held.Clear();
        // A destroyed Unity object compares equal to null, so !bullet turns true once it is
        // removed.
        RunUntil(() => !bullet);

        // Firing straight down sends the bullet into the ground, where it leaves one particle that
        // is gone 101 frames later.
        Input.mousePosition = new Vector3(0, -5, 0);
        Press("Fire1");
        RunUntil(() => Count("Particle(Clone)") == 1);
        Run(101);
        Assert.Equal(0, Count("Particle(Clone)"));
    }

    [Fact]
    public void MonsterHitboxesAndEnemyProjectilesHurtAndKnockThePlayer()
    {
        var shake = Camera.main.GetComponent<ScreenShake>();
        // The skull starts 1.5 units to the player's right, so contact costs 2 health, from 10 to
        // 8, and knocks the player to the left at (-6, 4).
        Spawn<FlyingSkull>(Level.skull, 1.5f, 0);
        RunUntil(() => player.health < 10);
        Assert.Equal(8, player.health);
        Assert.True(shake.MustShake && player.IsKnocked);
        Assert.Equal(new Vector2(-6, 4), body.velocity);

        Run(30);
        var brain = Level.brain.GetComponent<BrainBehavior>();
        var mage = Level.mage.GetComponent<MageController>();
        foreach (var projectile in new[] { Level.enemyBullet, brain.brainLiquid, mage.bubblePrefab })
        {
            var health = player.health;
            // Each projectile starts 2 units right of the player at y 0.45 and flies left. Each
            // hit costs exactly 1 health.
            Spawn<Transform>(projectile, player.transform.position.x + 2, 0.45f, 180);
            RunUntil(() => player.health < health);
            Assert.Equal(health - 1, player.health);
            Assert.True(body.velocity.x < -2 && player.IsKnocked);
            // The 30 frames outlast the 0.3 to 0.36 second knock, so the next hit is not
            // swallowed.
            Run(30);
        }
    }

    [Fact]
    public void KnockbackIsAwayFromTheEnemyAndStopsSteeringForItsDuration()
    {
        Spawn<FlyingSkull>(Level.skull, -1.5f, 0);
        RunUntil(() => player.IsKnocked);
        var knocked = Time.time;
        Assert.Equal(6, body.velocity.x);
        Input.axes["Horizontal"] = -1;
        Run(10);
        // While knocked, steering is ignored and the speed stays 6.
        Assert.Equal(6, body.velocity.x);
        RunUntil(() => !player.IsKnocked);
        Assert.InRange(Time.time - knocked, 0.3f, 0.36f);
        Run(2);
        // Two frames after the knock ends, the axis takes over again: -1 gives -5.
        Assert.Equal(-5, body.velocity.x);

        Input.axes["Horizontal"] = 0;
        Spawn<FlyingSkull>(Level.skull, player.transform.position.x + 1.5f, 0);
        RunUntil(() => player.IsKnocked);
        Assert.Equal(-6, body.velocity.x);
    }

    [Fact]
    public void DiesAtZeroHealthOrInTheResetZoneAndStartsAgain()
    {
        // With 2 health, one skull hit (2 damage) kills the player.
        player.health = 2;
        Spawn<FlyingSkull>(Level.skull, 1.5f, 0);
        RunUntil(() => player.IsDead);
        Run(1);
        var fresh = GameObject.Find("Player").GetComponent<PlayerController>();
        Assert.NotSame(player, fresh);
        Assert.Equal(10, fresh.health);
        // A restart brings a new player with 10 health and no skulls.
        Assert.Equal(0, Count("FlyingSkull(Clone)"));

        // y -15 is inside the reset zone. The player object is removed, and the next player
        // appears back at x 0.
        fresh.transform.position = new Vector2(0, -15);
        RunUntil(() => !fresh);
        Run(1);
        Assert.Equal(0, GameObject.Find("Player").transform.position.x);
    }

    [Fact]
    public void FlyingSkullChasesTakesBulletsAndLeavesCoinsOnlyWhenShot()
    {
        var skull = Spawn<FlyingSkull>(Level.skull, 0, 6);
        Run(10);
        // Starting 6 units up, the skull drops about 0.5 to 0.7 units in 10 frames toward the
        // player.
        Assert.InRange(skull.transform.position.y, 5.3f, 5.5f);
        Input.mousePosition = new Vector3(0, 8, 0);
        Input.held.Add("Fire1");
        RunUntil(() => skull.health < 3);
        Assert.Equal(2, skull.health);
        // A bullet from below costs 1 of its 3 health and knocks it upward. Eight frames later the
        // knock has ended.
        Assert.True(skull.IsKnocked && skull.GetComponent<Rigidbody2D>().velocity.y > 3);
        Run(8);
        Assert.False(skull.IsKnocked);
        RunUntil(() => !skull);
        Assert.Equal(1, Count("CoinSpreader(Clone)"));

        Input.held.Clear();
        // A skull killed by touching the player leaves no coins. Health 8 shows the touch really
        // happened.
        skull = Spawn<FlyingSkull>(Level.skull, 1.5f, 0);
        RunUntil(() => !skull);
        Assert.Equal(1, Count("CoinSpreader(Clone)"));
        Assert.Equal(8, player.health);
    }

    [Fact]
    public void BrainCirclesUntilThePlayerIsNearThenClosesInAndSpits()
    {
        var far = Spawn<BrainBehavior>(Level.brain, -10, 5);
        var brain = Spawn<BrainBehavior>(Level.brain, 5, 3);
        Run(1);
        var before = far.transform.position;
        Run(10);
        Assert.False(far.playerDetected);
        Assert.NotEqual(before, far.transform.position);
        // A squared distance of about 0.01 means the far brain stays roughly 0.1 units from where
        // it spawned while it circles.
        Assert.InRange(((Vector2)(far.transform.position - new Vector3(-10, 5, 0))).sqrMagnitude, 0.0099f, 0.0101f);

        Assert.True(brain.playerDetected);
        RunUntil(() => brain.IsInAttackRange);
        // Squared distance 16 to 25 from the origin, where the player stands, means it stops
        // closing in 4 to 5 units away.
        Assert.InRange(((Vector2)brain.transform.position).sqrMagnitude, 16, 25);
        RunUntil(() => Count("BrainSpit(Clone)") == 1);
        Run(2);
        var spit = GameObject.Find("BrainSpit(Clone)");
        Assert.True(spit.GetComponent<Rigidbody2D>().velocity.x < -3);

        Aim(brain.transform.position);
        Input.held.Add("Fire1");
        RunUntil(() => !brain);
        Assert.Equal(1, Count("CoinSpreader(Clone)"));
    }

    [Fact]
    public void MageTurnsAtEdgesCastsAtThePlayerAndDiesToBullets()
    {
        var walker = Spawn<MageController>(Level.mage, 20, 4);
        RunUntil(() => walker.IsFacingRight);
        // Spawned at x 20, the walker turns at an edge between x 16 and 17 and keeps to its
        // platform at y 4.
        Assert.InRange(walker.transform.position.x, 16, 17);
        Assert.InRange(walker.transform.position.y, 3.9f, 4.1f);
        Run(10);
        Assert.True(walker.GetComponent<Rigidbody2D>().velocity.x > 0);

        var mage = Spawn<MageController>(Level.mage, 6, 0);
        RunUntil(() => Count("MagicBubble(Clone)") == 1);
        Assert.True(mage.playerDetected);
        var bubble = GameObject.Find("MagicBubble(Clone)").GetComponent<Rigidbody2D>();
        Run(2);
        // The bubble starts at (-3, 1) and 25 frames later is at (-3, -1), so it flies left while
        // its vertical speed swaps sign.
        Assert.Equal(new Vector2(-3, 1), bubble.velocity);
        Run(25);
        Assert.Equal(new Vector2(-3, -1), bubble.velocity);

        Aim(mage.transform.position);
        Input.held.Add("Fire1");
        RunUntil(() => !mage);
        Assert.Equal(1, Count("CoinSpreader(Clone)"));
    }

    [Fact]
    public void GunTurretTurnsToThePlayerAndFiresWithSpreadEachAttackSpeed()
    {
        Load("Spawner");
        Run(1);
        var gun = GameObject.Find("GunTurret").transform;
        var toPlayer = (Vector2)(player.transform.position - gun.position);
        // Within a frame the gun's right axis points at the player to within 0.1 degrees.
        Assert.InRange(Angle(gun.right, toPlayer), 0, 0.1f);
        RunUntil(() => Count("EnemyBullet(Clone)") == 1);
        Assert.InRange(Time.time - start, 2, 2.04f);
        Run(1);
        var shot = GameObject.Find("EnemyBullet(Clone)").GetComponent<Rigidbody2D>().velocity;
        // The shot differs from the aim by 0.01 to 20 degrees, so spread is applied and is never
        // exactly zero.
        Assert.InRange(Angle(shot, toPlayer), 0.01f, 20);
        var firePoint = gun.GetComponent<GunEnemy>().firePoint;
        for (int i = 0; i < 20; i++)
        {
            Run(100);
            // Checked every 100 frames, 20 times: the fire point never turns more than about 10
            // degrees from the gun.
            Assert.InRange(Angle(firePoint.right, gun.right), 0, 10.01f);
        }
    }

    [Fact]
    public void CoinsSpreadOverTimeAndFlyToANearPlayerForGold()
    {
        // The coin spreader prefab is taken from the skull prefab, the same one skulls leave when
        // shot.
        var spreader = Level.skull.GetComponent<FlyingSkull>().coinSpreader;
        Spawn<CoinSpread>(spreader, 1, 1);
        Run(1);
        Assert.Equal(1, Count("Coin(Clone)"));
        // The spreader releases coins over time, starting with one on the first frame. All three
        // reach the player within 0.6 to 1.2 seconds, adding 3 gold.
        RunUntil(() => player.gold == 3);
        Assert.InRange(Time.time - start, 0.6f, 1.2f);
        Assert.Equal(0, Count("Coin(Clone)"));

        var coin = Spawn<GoldCoin>(Level.coin, 0, 3.2f);
        Run(50);
        // A coin 3.2 units above the player is not near enough, so it stays put for 50 frames.
        Assert.Equal(3.2f, coin.transform.position.y);
        Input.axes["Horizontal"] = 1;
        Spawn<GoldCoin>(Level.coin, 4, 0);
        RunUntil(() => player.gold == 4);
    }

    [Fact]
    public void ShopSellsEachItemForItsCost()
    {
        var hand = Object.FindObjectOfType<MagicHand>();
        player.gold = 16;
        Press("1");
        // Costs traced from 16 gold: key 1 gives 3 health for 3 gold (16 to 13). Key 2 lowers
        // AttackSpeed from 0.5 to 0.4 for 5 gold (to 8). Key 3 gives one extra jump for 8 gold (to
        // 0).
        Assert.Equal((13, 13), (player.health, player.gold));
        Press("2");
        Assert.Equal((0.4f, 8), (hand.AttackSpeed, player.gold));
        Press("3");
        Assert.Equal((1, 0), (player.extraJumpsValue, player.gold));
    }

    [Fact]
    public void ShopRefusesWithoutEnoughGoldAndASecondExtraJump()
    {
        var hand = Object.FindObjectOfType<MagicHand>();
        player.gold = 2;
        foreach (var key in new[] { "1", "2", "3" })
        {
            Press(key);
        }
        // With 2 gold none of the three items sells, and nothing changes.
        Assert.Equal((10, 0.5f, 0, 2), (player.health, hand.AttackSpeed, player.extraJumpsValue, player.gold));
        player.gold = 8;
        player.extraJumpsValue = 1;
        Press("3");
        // With 8 gold, enough for key 3, a second extra jump is still refused.
        Assert.Equal((1, 8), (player.extraJumpsValue, player.gold));
    }

    [Fact]
    public void HudShowsHealthAndGold()
    {
        var hud = Object.FindObjectOfType<Texts>();
        player.health = 7;
        player.gold = 4;
        Run(1);
        Assert.Equal(("7", "4"), (hud.Health.text, hud.Gold.text));
    }

    [Fact]
    public void CameraFollowsThePlayerAndShakesAfterAHit()
    {
        var cam = Camera.main.transform;
        Input.axes["Horizontal"] = 1;
        Run(10);
        // The camera sits at the player plus (0, 2, -10) while following.
        Assert.Equal(player.transform.position + new Vector3(0, 2, -10), cam.position);
        Spawn<FlyingSkull>(Level.skull, player.transform.position.x + 1.5f, 0);
        RunUntil(() => player.IsKnocked);
        Run(1);
        // The frame after a hit, the shake moves the camera off that offset. Ten frames later it
        // is back.
        Assert.NotEqual(player.transform.position + new Vector3(0, 2, -10), cam.position);
        Run(10);
        Assert.Equal(player.transform.position + new Vector3(0, 2, -10), cam.position);
    }

    [Fact]
    public void SpawnerBringsSkullsBrainsAndMagesOnTime()
    {
        Load("GunTurret");
        // The spawner follows the player, as the last assert checks, so spawn ranges are around x
        // -12: -20 to -4 is -12 plus or minus 8.
        player.transform.position = new Vector3(-12, 0, 0);
        RunUntil(() => Count("FlyingSkull(Clone)") == 1);
        // The first skull comes at 5 seconds, the first brain at 8 and the first mage at 12, each
        // within the two-frame slack.
        Assert.InRange(Time.time - start, 4.98f, 5.04f);
        Assert.InRange(GameObject.Find("FlyingSkull(Clone)").transform.position.y, 10, 15);
        Assert.InRange(GameObject.Find("FlyingSkull(Clone)").transform.position.x, -20, -4);
        RunUntil(() => Count("Brain(Clone)") == 1);
        Assert.InRange(Time.time - start, 7.98f, 8.04f);
        Assert.InRange(GameObject.Find("Brain(Clone)").transform.position.y, 5, 8);
        Assert.InRange(GameObject.Find("Brain(Clone)").transform.position.x, -20, -4);
        RunUntil(() => Count("Mage(Clone)") == 1);
        Assert.InRange(Time.time - start, 11.98f, 12.04f);
        Assert.Contains(GameObject.Find("Mage(Clone)").transform.position.x, new[] { -10f, -5, 5, 10, 20 });
        Assert.Equal(player.transform.position, GameObject.Find("Spawner").transform.position);
    }

    [Fact]
    public void BoosterLaunchesThePlayerUp()
    {
        Input.axes["Horizontal"] = -1;
        RunUntil(() => body.velocity.y > 11);
        // Running left, the player meets the booster between x -8.6 and -7 and is launched upward
        // faster than 11.
        Assert.InRange(player.transform.position.x, -8.6f, -7);
    }

    [Fact]
    public void ThornRisesWhileInTheGroundAndStopsOnLeavingIt()
    {
        var thorn = GameObject.Find("Thorn").GetComponent<Rigidbody2D>();
        Run(25);
        // While in the ground, the thorn rises at 1 unit per second. Once it is out, it stops at y
        // 0 to 0.05.
        Assert.Equal(new Vector2(0, 1), thorn.velocity);
        Run(50);
        Assert.Equal(new Vector2(0, 0), thorn.velocity);
        Assert.InRange(thorn.transform.position.y, 0, 0.05f);
    }

    [Fact]
    public void IgnoredLayerPairsNeverMeetWhileOthersDo()
    {
        // The skull spawned under the ground rises up through it, while the mage spawned at y 0
        // stays standing on the ground.
        var skull = Spawn<FlyingSkull>(Level.skull, 0, -4);
        RunUntil(() => skull.transform.position.y > -1.5f);
        var mage = Spawn<MageController>(Level.mage, -6, 0);
        Run(50);
        Assert.InRange(mage.transform.position.y, -0.05f, 0.05f);
    }
}
