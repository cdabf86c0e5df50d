// The host's part: scene 0 laid out in code, as the Unity scene, its prefabs and its .asset files would hold it.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Level
{
    /// <summary>
    /// Masks come from these by shifting: 1 &lt;&lt; PlayerLayer is 512 and 1 &lt;&lt; GroundLayer
    /// is 4096. The physics stub matches a collider when (mask &amp; 1 &lt;&lt; layer) != 0.
    /// </summary>
    public const int PlayerLayer = 9, FlyingLayer = 10, GroundLayer = 12, HitboxLayer = 14, EnemyBulletLayer = 15;

    // Prefabs: assets that scripts Instantiate; made once, outside the scene.
    public static GameObject particle, bullet, coin, enemyBullet, skull, brain, mage;

    // Makes the prefabs and registers the scene the first time, then loads scene 0.
    public static void Load()
    {
        // builders is empty only on the first call, so the prefabs are made and Build is
        // registered once, at index 0 to match LoadScene(0). Later calls reuse the same prefabs
        // and only rebuild the scene.
        if (SceneManager.builders.Count == 0)
        {
            // Must come before the load, since Build reads these fields. SceneManager.building is
            // still false here, so the stub keeps these templates out of Engine.objects, and they
            // get no Start, Update or physics of their own.
            MakePrefabs();
            SceneManager.builders.Add(Build);
        }
        // Called outside a frame, this runs Engine.Load at once, which clears any previous scene
        // and calls Build with building set.
        SceneManager.LoadScene(0);
    }

    static void MakePrefabs()
    {
        // particle comes first because bullet and the mage's bubble store it. Likewise, coin comes
        // before every Spreader call, which reads it.
        particle = Make("Particle", 0, 0);
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<Particle>();

        bullet = Make("Bullet", 0, 0, null, "bullet");
        Body(bullet, 0);
        // Circle always makes a trigger, so the bullet's body has no solid collider to stop. It
        // flies through the ground and meets things only through trigger messages.
        Circle(bullet, 0.2f);
        var shot = bullet.AddComponent<BulletBehavior>();
        shot.speed = 12;
        shot.particle = particle;
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Claw>().transparencyDecrease = 1;

        coin = Make("Coin", 0, 0);
        coin.AddComponent<GoldCoin>().closeDistance = 3;
        Circle(Make("Pickup", 0, 0, coin.transform), 0.3f).gameObject.AddComponent<GoldTrigger>();

        enemyBullet = Make("EnemyBullet", 0, 0, null, "enemybullet", EnemyBulletLayer);
        Body(enemyBullet, 0);
        Circle(enemyBullet, 0.2f);
        var gunShot = enemyBullet.AddComponent<EnemyBullet>();
        gunShot.speed = 6;
        gunShot.damage = 1;
        gunShot.knockback = new Vector2(5, 3);

        skull = Make("FlyingSkull", 0, 0, null, "Untagged", FlyingLayer);
        Body(skull, 0);
        Box(skull, 1, 1, false);
        // The hitbox reaches the skull's Rigidbody2D through attachedRigidbody, so the physics
        // stub never pairs it with the skull's own box.
        Hitbox<enemyTrigger>(skull);
        var flyingSkull = skull.AddComponent<FlyingSkull>();
        flyingSkull.Stats = Monster(3, 2, 3, 3, new Vector2(6, 4));
        // Spreader's object is a separate root, not a child, so Instantiate does not copy it.
        // Every skull clone points at this one CoinSpreader and at this one Stats asset.
        flyingSkull.coinSpreader = Spreader(flyingSkull.Stats);

        brain = Make("Brain", 0, 0, null, "Untagged", FlyingLayer);
        Body(brain, 0);
        Box(brain, 1, 1, false);
        Make("FirePoint", 0.5f, 0, brain.transform).AddComponent<BrainFirePoint>();
        Hitbox<BrainTrigger>(brain);
        var brainBehavior = brain.AddComponent<BrainBehavior>();
        brainBehavior.Stats = Monster(4, 1, 2, 4, new Vector2(4, 3));
        brainBehavior.playerLayer = 1 << PlayerLayer;
        brainBehavior.detectRadius = 6;
        brainBehavior.attackRadius = 4;
        brainBehavior.attackSpeed = 1.5f;
        brainBehavior.goldSpreader = Spreader(brainBehavior.Stats);
        brainBehavior.brainLiquid = Make("BrainSpit", 0, 0, null, "enemybullet");
        Body(brainBehavior.brainLiquid, 0);
        Circle(brainBehavior.brainLiquid, 0.2f);
        brainBehavior.brainLiquid.AddComponent<BrainSpit>().Stats = Projectile(1, 5, 1);

        mage = Make("Mage", 0, 0);
        Body(mage, 1);
        Box(mage, 1, 1, false);
        Hitbox<MageTrigger>(mage);
        var mageController = mage.AddComponent<MageController>();
        mageController.Stats = Monster(5, 1, 1.5f, 5, new Vector2(5, 3));
        mageController.whatIsGround = 1 << GroundLayer;
        mageController.whatIsPlayer = 1 << PlayerLayer;
        // Both points are children, so Instantiate repoints a clone's groundDetector and firePoint
        // at that clone's own copies. The detector sits just past the box's right edge (0.5), at
        // its bottom: 0.6 right and 0.5 down.
        mageController.groundDetector = Make("GroundDetector", 0.6f, -0.5f, mage.transform).transform;
        mageController.firePoint = Make("FirePoint", 0.7f, 0, mage.transform).transform;
        mageController.attackSpeed = 2;
        mageController.playerDetectionDistance = 8;
        mageController.randAttackHeight = 0.5f;
        mageController.coinSpreader = Spreader(mageController.Stats);
        mageController.bubblePrefab = Make("MagicBubble", 0, 0, null, "enemybullet");
        Body(mageController.bubblePrefab, 0);
        Circle(mageController.bubblePrefab, 0.3f);
        var bubble = mageController.bubblePrefab.AddComponent<MagicBubble>();
        bubble.Stats = Projectile(1, 3, 1);
        bubble.floatDuration = 0.5f;
        bubble.verticalSpeed = 1;
        bubble.bubbleParticle = particle;
    }

    static void Build()
    {
        var stats = Make("PlayerStats", 0, 0).AddComponent<PlayerStats>();
        stats.health = 10;
        stats.damage = 1;
        stats.speed = 5;

        // Camera.main finds the camera by this tag. Make sets only x and y, so the z of -10 is set
        // on the next line.
        var camera = Make("Main Camera", 0, 2, null, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 2, -10);
        camera.AddComponent<Camera>();
        var shake = camera.AddComponent<ScreenShake>();
        shake.shakeAmt = 0.3f;
        shake.shakeDuration = 0.2f;

        var player = Make("Player", 0, 0, null, "player", PlayerLayer);
        // Each 0.02 s step subtracts 9.81 × 0.02 = 0.1962 from velocity.y. If nothing else sets
        // velocity, the player on the Ground (top at -0.5) first sinks about 0.0039. That overlap
        // is far below the 15.5 on x, so the stub pushes it back up and zeroes velocity.y.
        Body(player, 1);
        Box(player, 1, 1, false);
        var controller = player.AddComponent<PlayerController>();
        controller.thePlayerItself = player.transform;
        controller.cam = camera.transform;
        controller.animator = player.AddComponent<Animator>();
        controller.groundCheck = Make("GroundCheck", 0, -0.5f, player.transform).transform;
        controller.WhatIsGround = 1 << GroundLayer;
        controller.checkRadius = 0.2f;
        controller.jumpForce = 8;
        controller.knockbackDuration = 0.3f;
        var visual = player.AddComponent<PlayerVisual>();
        visual.LeftArm = Make("LeftArm", -0.3f, 0.1f, player.transform).AddComponent<SpriteRenderer>();
        visual.MagicArm = Make("MagicArm", 0.3f, 0.1f, player.transform).AddComponent<SpriteRenderer>();
        visual.LeftLeg = Make("LeftLeg", -0.2f, -0.4f, player.transform).AddComponent<SpriteRenderer>();
        visual.RightLeg = Make("RightLeg", 0.2f, -0.4f, player.transform).AddComponent<SpriteRenderer>();
        var hand = Make("Hand", 0.3f, 0.1f, player.transform).AddComponent<MagicHand>();
        hand.bullet = bullet;
        hand.AttackSpeed = 0.5f;
        hand.attackAmountOnce = 1;
        hand.FirePoint = Make("FirePoint", 0, 0.5f, hand.transform).transform;
        // A 90° turn about z makes the FirePoint's transform.right (0, 1). It sits 0.5 above the
        // hand, at (0.3, 0.6) from the player's centre.
        hand.FirePoint.localRotation = Quaternion.Euler(0, 0, 90);

        var follow = camera.AddComponent<FollowPlayer>();
        follow.player = player.transform;
        follow.Offset = new Vector2(0, 2);

        var hud = Make("HUD", 0, 0).AddComponent<Texts>();
        hud.Health = Make("Health", 0, 0, hud.transform).AddComponent<TMP_Text>();
        hud.Gold = Make("Gold", 0, 0, hud.transform).AddComponent<TMP_Text>();

        var shop = Make("Shop", 0, 0).AddComponent<ShopManager>();
        shop.healCost = 3;
        shop.healAmount = 3;
        shop.attackSpeedCost = 5;
        shop.attackSpeedAmount = 0.1f;
        shop.extraJumpCost = 8;

        Make("Layers", 0, 0).AddComponent<IgnoreLayers>();

        // Ground's top is at -0.5 from x -15 to 15, and the Ledge's top is at 3.5 from x 16 to 24.
        // As solid boxes with no Rigidbody2D, they are what the physics stub stops bodies against.
        Box(Make("Ground", 0, -1, null, "ground", GroundLayer), 30, 1, false);
        Box(Make("Ledge", 20, 3, null, "ground", GroundLayer), 8, 1, false);
        Box(Make("Booster", -8, -0.25f), 1, 0.5f, true).gameObject.AddComponent<Booster>().boostAmt = 12;
        var thorn = Make("Thorn", 8, -1);
        Body(thorn, 0);
        // With only a trigger collider, the thorn's body is never stopped by solids, so it can
        // move through the ground it starts in.
        Box(thorn, 0.5f, 1, true);
        thorn.AddComponent<Thorn>().verticalSpeed = 1;
        // Spans x -100 to 100 and y -21 to -19, well below every platform.
        Box(Make("ResetZone", 0, -20), 200, 2, true).gameObject.AddComponent<ResetGame>();

        var gun = Make("GunTurret", 12, 3).AddComponent<GunEnemy>();
        gun.firePoint = Make("FirePoint", 0.8f, 0, gun.transform).transform;
        gun.attackSpeed = 2;
        gun.lackofAccuracy = 10;
        gun.bulletPref = enemyBullet;

        var spawner = Make("Spawner", 0, 0).AddComponent<Spawner>();
        spawner.player = player.transform;
        spawner.FlyingSkull = skull;
        spawner.FlyingSkullSpawnRate = 5;
        spawner.circleMultiplierFlyingSkull = 8;
        spawner.Brain = brain;
        spawner.BrainSpawnRate = 8;
        spawner.circleMultiplierBrain = 8;
        spawner.Mage = mage;
        spawner.MageSpawnRate = 12;
        // Spots 1 to 4 are at y 0, inside the ground's x span, where a 1-unit box rests on the
        // ground's top. Spot 5 at (20, 4) is half a unit over the Ledge's top, so a 1-unit box
        // centred there rests on the Ledge.
        spawner.randLoc1 = Make("MageSpot1", -10, 0).transform;
        spawner.randLoc2 = Make("MageSpot2", -5, 0).transform;
        spawner.randLoc3 = Make("MageSpot3", 5, 0).transform;
        spawner.randLoc4 = Make("MageSpot4", 10, 0).transform;
        spawner.randLoc5 = Make("MageSpot5", 20, 4).transform;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        // Scene objects enter Engine.objects in creation order, and the stub's Find, FindWithTag
        // and FindObjectOfType return the first match. So the order of Build decides which of the
        // two scene FirePoint objects Find returns. The parent is set before localPosition, so x
        // and y are local to it.
        var o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.parent = parent;
        o.transform.localPosition = new Vector2(x, y);
        return o;
    }

    /// <summary>
    /// gravityScale 0 keeps a body from falling, but it still moves by its velocity every step.
    /// </summary>
    static void Body(GameObject o, float gravityScale) => o.AddComponent<Rigidbody2D>().gravityScale = gravityScale;

    static BoxCollider2D Box(GameObject o, float width, float height, bool isTrigger)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    static CircleCollider2D Circle(GameObject o, float radius)
    {
        var circle = o.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = true;
        return circle;
    }

    static void Hitbox<T>(GameObject monster) where T : Component, new()
    {
        var hitbox = Make("Hitbox", 0, 0, monster.transform, "monster", HitboxLayer);
        Box(hitbox, 1, 1, true);
        hitbox.AddComponent<T>();
    }

    static GameObject Spreader(MonsterStats stats)
    {
        var spread = Make("CoinSpreader", 0, 0).AddComponent<CoinSpread>();
        spread.goldCoin = coin;
        spread.monsterStats = stats;
        spread.spreadDuration = 1;
        spread.emition = 1;
        return spread.gameObject;
    }

    /// <summary>
    /// Each call creates a separate asset. The arguments are health, damage, speed, reward and
    /// knockback, in that order; the skull gets 3, 2, 3, 3 and (6, 4).
    /// </summary>
    static MonsterStats Monster(int health, int damage, float speed, int reward, Vector2 knockback)
    {
        var stats = ScriptableObject.CreateInstance<MonsterStats>();
        stats.health = health;
        stats.damage = damage;
        stats.speed = speed;
        stats.reward = reward;
        stats.knockback = knockback;
        return stats;
    }

    /// <summary>
    /// The arguments are damage, speed and knockbackMultiplier, in that order.
    /// </summary>
    static ProjectileStats Projectile(int damage, float speed, float knockbackMultiplier)
    {
        var stats = ScriptableObject.CreateInstance<ProjectileStats>();
        stats.damage = damage;
        stats.speed = speed;
        stats.knockbackMultiplier = knockbackMultiplier;
        return stats;
    }
}
