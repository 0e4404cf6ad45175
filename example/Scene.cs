/*
 * Builds the whole game scene in code and returns its root; Program.Main calls Build once, before
 * it runs any frame or reads Core.Instance. Build creates objects through the Make and Add helpers
 * and fills each component's fields by hand. Several objects share one value: the screen material,
 * the explosions container and the ship are each handed to more than one component. Templates for
 * enemies, bullets, explosions, pop-ups and coins hang under an inactive Prefabs object, and the
 * managers copy them at run time. The helpers at the end turn plain numbers and names into curves,
 * gradients, clips, animation events and UV grids.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the Unity scene holds it: every object the scripts expect, with its
/// fields set as the inspector would set them. Art and sound are blank placeholders. The root is
/// activated last, so that Awake, OnEnable and Start find their fields set.
/// </summary>
public static class Scene
{
    static readonly string[] soundNames =
    {
        "GameUI_Move", "GameUI_Select", "Game_Bonus", "Game_Coins", "Game_Reloaded", "Game_Enemy_Hit",
        "Game_Enemy_Explosion", "Game_Ship_Explosion", "Game_Shield_Hit", "Game_Shield_End", "Game_Beam_End",
        "Game_Archer_Fire", "Game_Eye_Fire", "Game_Juggernaut_Charge", "Game_Shark_Charge", "Game_Tank_Shield",
        "Voice_GameOver", "Voice_BanishThem", "Voice_GodSpeed"
    };

    public static GameObject Build()
    {
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        // Prefabs is inactive, so the templates under it stay inactive in the hierarchy and never
        // run their own Update. Copies spawned under an active parent are live.
        Transform prefabs = Make("Prefabs", root.transform).transform;
        prefabs.gameObject.SetActive(false);

        Global global = Add<Global>("Global", root.transform);
        global._pool = true;
        Add<EventManager>("EventManager", root.transform);

        // Sound
        AudioManager audio = Add<AudioManager>("AudioManager", root.transform);
        // The settings module sits on the AudioManager's own object and is reached through this
        // field. It loads the saved music and sound volumes from PlayerPrefs, defaulting to 1.
        audio.settingsModule = audio.gameObject.AddComponent<SettingsModule>();
        // The clip order follows soundNames. The explosion prefabs below pass two of these names,
        // Game_Enemy_Explosion and Game_Ship_Explosion, as strings.
        audio.soundClips = Clips(soundNames);
        audio.realSoundClips = Clips("Arcade_Button_0", "Arcade_Button_1", "Arcade_Button_2", "Arcade_Button_3");
        audio.musicClips = Clips("Leaderboard");
        audio.playlist = new int[] { 0 };
        audio.soundAudioSource = Add<AudioSource>("Sound", audio.transform);
        audio.realSoundAudioSource = Add<AudioSource>("RealSound", audio.transform);
        audio.musicAudioSource = Add<AudioSource>("Music", audio.transform);
        audio.musicTransitionSource = Add<AudioSource>("MusicTransition", audio.transform);
        audio.buttonSource = Add<AudioSource>("Buttons", audio.transform);
        audio.snapshots = new AudioMixerSnapshot[] { new AudioMixerSnapshot("Normal"), new AudioMixerSnapshot("LowMusic") };
        AudioSource hum = Add<AudioSource>("ArcadeHum", root.transform);
        hum.clip = new AudioClip("Arcade_Hum");
        hum.loop = true;
        hum.playOnAwake = true;
        hum.gameObject.AddComponent<PauseSound>();

        // The arcade machine: its buttons sink on the model and it sways slightly.
        GameObject model = Make("ArcadeModel", root.transform);
        SkinnedMeshRenderer buttonsMesh = model.AddComponent<SkinnedMeshRenderer>();
        model.AddComponent<SlightRotate>();

        // The screen: its Animator's clips move the game from state to state.
        GameObject screen = Make("Screen", root.transform);
        Animator animator = screen.AddComponent<Animator>();
        // Each clip gets a length in seconds and events at times within it. For example, ArcadeIn
        // lasts 1 second and then calls ChangeGameState with "Logo"; Intro lasts 3 seconds, firing
        // NewGame at 0 and IntroIsDone at 3.
        animator.AddClip("ArcadeIn", 1f, Event(1f, "ChangeGameState", "Logo"));
        animator.AddClip("Story", 1f);
        animator.AddClip("Intro", 3f, Event(0f, "FireEvent", "NewGame"), Event(3f, "IntroIsDone"));
        animator.AddClip("UpgradeIn", 0.5f, Event(0.5f, "UpgradeIsReady"));
        animator.AddClip("UpgradeOut", 0.5f, Event(0.5f, "UpgradeIsDone"));
        animator.AddClip("GameOver", 2f, Event(2f, "GameOverIsDone"));
        animator.AddClip("EnterNameIn", 0.5f);
        animator.AddClip("EnterNameOut", 0.5f, Event(0.5f, "EnterNameIsDone"));
        animator.AddClip("LeaderboardIn", 0.5f);
        animator.AddClip("LeaderboardOut", 0.5f, Event(0.5f, "LeaderboardIsDone"));
        // AnimationEvents is placed on the same object as the Animator, which is where Unity
        // delivers clip events to component methods.
        AnimationEvents animationEvents = screen.AddComponent<AnimationEvents>();
        animationEvents.PS = new ParticleSystem[] { Add<ParticleSystem>("Burst0", screen.transform), Add<ParticleSystem>("Burst1", screen.transform) };

        // One material is shared by the colour swap, the upscaler and Shake. Shake writes
        // _ColorMagnitude to it every frame, so every writer changes the same screen material.
        Material screenMaterial = new Material();
        AnimatedColorSwap colorSwap = Add<AnimatedColorSwap>("ColorSwap", screen.transform);
        colorSwap.material = screenMaterial;
        colorSwap.colors = new Gradient[8];
        for (int i = 0; i < 8; i++)
        {
            // This builds eight palettes that differ only by i / 8. For example, i = 4 runs from
            // (0.5, 0, 0) to (1, 0.5, 1), and i = 0 starts at black.
            colorSwap.colors[i] = Gradient(new Color(i / 8f, 0f, 0f), new Color(1f, i / 8f, 1f));
        }
        BGScroll background = Add<BGScroll>("Background", screen.transform);
        background.rawImage = background.gameObject.AddComponent<RawImage>();
        Bridge bridge = Add<Bridge>("Bridge", screen.transform);
        bridge.BGScroll = background;
        UpscaleRenderTexture upscale = Add<UpscaleRenderTexture>("Upscale", screen.transform);
        upscale.material = screenMaterial;
        upscale.renderTexture = new RenderTexture(128, 160, 0);
        UVDistort distort = Add<UVDistort>("UVDistort", screen.transform);
        distort.meshFilter = distort.gameObject.AddComponent<MeshFilter>();
        distort.meshFilter.mesh = new Mesh();
        // Grid(5) gives 25 UVs, a 5 by 5 lattice from 0 to 1 in steps of 0.25.
        distort.meshFilter.mesh.uv = Grid(5);
        // The curve rises from 0 at time 0 to 1 at time 0.5 and falls back to 0 at time 1.
        distort.curve = Curve(0f, 0f, 0.5f, 1f, 1f, 0f);
        ScreenLightColor screenLight = Add<ScreenLightColor>("ScreenLight", root.transform);
        screenLight.screenLight = screenLight.gameObject.AddComponent<SpriteRenderer>();
        Shake shake = Add<Shake>("Shake", root.transform);
        shake.material = screenMaterial;

        // The playing field, at the origin so local and world positions agree.
        Transform field = Make("Field", root.transform).transform;
        Transform bulletsPath = Make("Bullets", field).transform;
        Transform enemiesPath = Make("Enemies", field).transform;
        Transform bonusesPath = Make("Bonuses", field).transform;
        Transform explosionsPath = Make("Explosions", field).transform;
        Transform popUpsPath = Make("PopUps", field).transform;
        // The UV distortion and the CollisionManager are both given this one explosions container.
        distort.explosionsPath = explosionsPath;

        Ship ship = Add<Ship>("Ship", field);
        // Only y is meaningful here. Ship.Update rewrites x every frame as 36 times the lane, so
        // lane -1 puts the ship at x = -36.
        ship.transform.localPosition = new Vector3(0f, -64f, 0f);
        ship.audioSource = ship.gameObject.AddComponent<AudioSource>();
        ship.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite(16, 16);
        ship.shield = Add<Shield>("Shield", ship.transform);
        ship.shield.SR = new SpriteRenderer[] { ship.shield.gameObject.AddComponent<SpriteRenderer>() };
        ship.shield.audioSource = ship.shield.gameObject.AddComponent<AudioSource>();
        ship.shield.ship = ship;
        // The shield and the cannon start hidden. Ship.Update deactivates either one whenever its
        // bar is not in use.
        ship.shield.gameObject.SetActive(false);
        ship.cannon = Add<Cannon>("Cannon", ship.transform);
        ship.cannon.circles = Make("Circles", ship.cannon.transform).transform;
        ship.cannon.beam = Make("Beam", ship.cannon.transform).transform;
        ship.cannon.SR = new SpriteRenderer[] { ship.cannon.circles.gameObject.AddComponent<SpriteRenderer>(), ship.cannon.beam.gameObject.AddComponent<SpriteRenderer>() };
        ship.cannon.material = new Material();
        ship.cannon.audioSource = ship.cannon.gameObject.AddComponent<AudioSource>();
        ship.cannon.ship = ship;
        ship.cannon.gameObject.SetActive(false);

        BulletsManager bullets = Add<BulletsManager>("BulletsManager", root.transform);
        bullets.spawnPath = bulletsPath;
        // Keep the order: Ship.Fire spawns index 0, so the player bullet must stay first.
        bullets.bulletsPrefabs = new GameObject[] { BulletPrefab("PlayerBullet", prefabs, true, 2f), BulletPrefab("EnemyBullet", prefabs, false, -1.5f) };

        EnemiesManager enemies = Add<EnemiesManager>("EnemiesManager", root.transform);
        enemies.enemiesPath = enemiesPath;
        enemies.bonusesPath = bonusesPath;
        // The difficulty curve falls from 1.5 at time 0 to 0.5 at time 1.
        enemies.difficultyCurve = Curve(0f, 1.5f, 1f, 0.5f);
        enemies.enemiesPrefabs = EnemyPrefabs(prefabs);
        DamageBonus bonus = Add<DamageBonus>("DamageBonus", prefabs);
        bonus.hitBox = new Vector2(16f, 16f);
        bonus.speed = 0.003f;
        bonus.spriteRenderer = bonus.gameObject.AddComponent<SpriteRenderer>();
        enemies.bonusesPrefabs = new Bonus[] { bonus };

        // The interface on the screen.
        Transform ui = Make("UI", screen.transform).transform;
        Score score = Add<Score>("Score", ui);
        score.scoreText = NewText("ScoreText", score.transform);
        score.scoreGOText = NewText("GameOverScoreText", score.transform);
        score.moneyText = NewText("MoneyText", score.transform);
        // The bars live under the UI but belong to the ship. Ship.Start records their maxAmount so
        // that Reset can undo upgrades, and Program's status command prints them.
        ship.shieldBar = Bar("ShieldBar", ui);
        ship.cannonBar = Bar("BeamBar", ui);
        ship.bonusBar = Add<BonusBar>("BonusBar", ui);
        ship.bonusBar.fillSprite = NewImage("Fill", ship.bonusBar.transform);
        // The bonus bar starts hidden. While it shows, Ship.Fire multiplies bullet damage by
        // bonusFactor, so with the ship's defaults a bullet does 2 × 2 = 4 damage.
        ship.bonusBar.gameObject.SetActive(false);

        CollisionManager collisions = Add<CollisionManager>("CollisionManager", root.transform);
        collisions.ship = ship;
        collisions.enemiesManager = enemies;
        collisions.score = score;
        collisions.explosionsPath = explosionsPath;
        collisions.scorePopUpPath = popUpsPath;
        // There are two explosion templates: one for enemies that lasts 1 second and one for the
        // ship that lasts 2 seconds, each with its own sound.
        collisions.explosionPrefab = ExplosionPrefab("Explosion", prefabs, "Game_Enemy_Explosion", 1f);
        collisions.shipExplosionPrefab = ExplosionPrefab("ShipExplosion", prefabs, "Game_Ship_Explosion", 2f);
        PopUpText popUp = Add<PopUpText>("ScorePopUp", prefabs);
        popUp.text = popUp.gameObject.AddComponent<Text>();
        // ObjectPool.Spawn skips pooled pop-up copies that were destroyed in the meantime, so this
        // template can be reused.
        collisions.scorePopUpPrefab = popUp.gameObject;
        Coins coins = Add<Coins>("Coins", prefabs);
        coins.particleSystem = coins.gameObject.AddComponent<ParticleSystem>();
        coins.particleAttractor = coins.gameObject.AddComponent<ParticleAttractor>();
        collisions.coinsPrefab = coins.gameObject;

        TitleScreen title = Add<TitleScreen>("TitleScreen", ui);
        SkipIntro skipIntro = Add<SkipIntro>("SkipIntro", ui);
        skipIntro.text = skipIntro.gameObject.AddComponent<Text>();
        skipIntro.text.text = "PRESS AGAIN TO SKIP";

        EnterName enterName = Add<EnterName>("EnterName", ui);
        // EnterName gets three character slots, a cursor and its own score text.
        enterName.charTexts = new Text[] { NewText("Char0", enterName.transform), NewText("Char1", enterName.transform), NewText("Char2", enterName.transform) };
        enterName.cursor = NewCursor(enterName.transform);
        enterName.scoreText = NewText("ScoreText", enterName.transform);

        Leaderboard leaderboard = Add<Leaderboard>("Leaderboard", ui);
        leaderboard.highscoreLines = new HighscoreLine[5];
        for (int i = 0; i < 5; i++)
        {
            HighscoreLine line = Add<HighscoreLine>("Line" + i, leaderboard.transform);
            // The five lines sit at y = 32, 16, 0, -16 and -32. HighscoreLine.SetScore pads each
            // score to six digits.
            line.transform.localPosition = new Vector3(0f, 32f - 16f * i, 0f);
            line.nameText = NewText("Name", line.transform);
            line.scoreText = NewText("Score", line.transform);
            leaderboard.highscoreLines[i] = line;
        }

        Upgrade upgrade = Add<Upgrade>("Upgrade", ui);
        upgrade.shieldPrice = 750;
        upgrade.beamPrice = 750;
        upgrade.cursor = NewCursor(upgrade.transform);
        upgrade.items = new Transform[] { Make("ShieldItem", upgrade.transform).transform, Make("BeamItem", upgrade.transform).transform, Make("ContinueItem", upgrade.transform).transform };
        for (int i = 0; i < 3; i++)
        {
            // The three items sit at y = 24, 0 and -24, top to bottom in the order of the items
            // array.
            upgrade.items[i].localPosition = new Vector3(0f, 24f - 24f * i, 0f);
        }

        Pause pause = Add<Pause>("Pause", ui);
        // The pause menu must start inactive. Pause.OnEnable sets Time.timeScale to 0 and pauses
        // the enemies, so an active menu would freeze the game when the root is activated. The
        // "Pause" action that Program's pause command presses is the button that ToggleKey
        // watches.
        pause.gameObject.SetActive(false);
        ToggleKey pauseKey = Add<ToggleKey>("PauseKey", root.transform);
        pauseKey.button = "Pause";
        pauseKey.gameObjectToToggle = pause.gameObject;

        ScreenButton screenButton = Add<ScreenButton>("ScreenButton", ui);
        screenButton.titleText = screenButton.gameObject.AddComponent<Text>();
        // There are nine titles, and the first is empty.
        screenButton.titles = new string[] { "", "START", "SKIP", "SKIP", "FIRE", "BUY", "SKIP", "OK", "OK" };
        ScreenButtons screenButtons = Add<ScreenButtons>("ScreenButtons", root.transform);
        screenButtons.content = Make("TouchControls", screenButtons.transform);
        screenButtons.camera = screenButtons.gameObject.AddComponent<Camera>();
        screenButtons.screenControl = true;
        Add<Text>("FPS", ui).gameObject.AddComponent<FPS>();
        SpriteAnimator spriteAnimator = Add<SpriteAnimator>("SpriteAnimator", ui);
        spriteAnimator.SR = spriteAnimator.gameObject.AddComponent<Image>();
        spriteAnimator.sprites = new Sprite[] { Sprite(16, 16), Sprite(16, 16) };

        Add<ForTrailer>("ForTrailer", root.transform);
        ScreenshotMaker screenshots = Add<ScreenshotMaker>("ScreenshotMaker", root.transform);
        UnityEvent takeScreenshot = new UnityEvent();
        // The single UnityEvent calls ScreenshotMaker.TakeScreenshot. Program's screenshot command
        // presses the TakeScreenshot action.
        takeScreenshot.AddListener(screenshots.TakeScreenshot);
        screenshots.algorithm = new UnityEvent[] { takeScreenshot };

        // Core is wired last, after every object it refers to exists. Program reads its gameState,
        // ship, score and enemiesManager through Core.Instance after Build returns.
        Core core = Add<Core>("Core", root.transform);
        core.score = score;
        core.screenAnimator = animator;
        core.titleScreen = title;
        core.upgrade = upgrade;
        core.enterName = enterName;
        core.leaderboard = leaderboard;
        core.enemiesManager = enemies;
        core.ship = ship;
        core.collisionManager = collisions;
        core.pause = pause;
        core.skipIntro = skipIntro;
        // Core's mesh is the SkinnedMeshRenderer on the arcade model.
        core.mesh = buttonsMesh;

        root.SetActive(true);
        return root;
    }

    static Enemy[] EnemyPrefabs(Transform prefabs)
    {
        // The arguments are HP, score price and spawn curve. The archer has 6 HP, is worth 100 and
        // has a flat spawn curve of 1.
        Archer archer = EnemyPrefab<Archer>("Archer", prefabs, 6f, 100, Curve(0f, 1f, 1f, 1f));
        archer.movement = Curve(0f, 0f, 0.2f, 0.3f, 0.6f, 0.4f, 1f, 1f);
        Eye eye = EnemyPrefab<Eye>("Eye", prefabs, 6f, 125, Curve(0f, 0.2f, 1f, 1f));
        eye.movement = Curve(0f, 0f, 0.2f, 0.3f, 0.6f, 0.4f, 1f, 1f);
        eye.eyeSR = Add<SpriteRenderer>("Pupil", eye.transform);
        Goat goat = EnemyPrefab<Goat>("Goat", prefabs, 4f, 50, Curve(0f, 2f, 1f, 1f));
        Juggernaut juggernaut = EnemyPrefab<Juggernaut>("Juggernaut", prefabs, 16f, 250, Curve(0f, 0f, 0.3f, 0.5f, 1f, 1f));
        juggernaut.charge = Curve(0f, 0f, 0.3f, 0.2f, 1f, 1f);
        juggernaut.followWithDelays = new FollowWithDelay[2];
        for (int i = 0; i < 2; i++)
        {
            FollowWithDelay trail = Add<FollowWithDelay>("Trail" + i, juggernaut.transform);
            trail.target = juggernaut.transform;
            // There are two trails behind the juggernaut: delays of 3 and 6, and offsets of 4 and
            // 8 units up.
            trail.delay = 3 * (i + 1);
            trail.offset = new Vector3(0f, 4f * (i + 1), 0f);
            trail.gameObject.AddComponent<SpriteRenderer>();
            juggernaut.followWithDelays[i] = trail;
        }
        Shark shark = EnemyPrefab<Shark>("Shark", prefabs, 4f, 150, Curve(0f, 0.2f, 1f, 1f));
        shark.sharkPissed = Add<SpriteRenderer>("Pissed", shark.transform);
        shark.sharkPissed.gameObject.SetActive(false);
        Switcher switcher = EnemyPrefab<Switcher>("Switcher", prefabs, 6f, 100, Curve(0f, 0.5f, 1f, 1f));
        Tank tank = EnemyPrefab<Tank>("Tank", prefabs, 10f, 200, Curve(0f, 0f, 0.4f, 0.5f, 1f, 1f));
        tank.movement = Curve(0f, 0f, 1f, 0.5f);
        // The tank's shield has 10 HP of its own, on top of the tank's 10 HP.
        tank.shieldHP = 10;
        tank.shield = Add<SpriteRenderer>("TankShield", tank.transform);
        tank.shield.gameObject.SetActive(false);
        Worm worm = EnemyPrefab<Worm>("Worm", prefabs, 6f, 75, Curve(0f, 1f, 1f, 1f));
        // This works only because EnemyPrefab has already added an AudioSource, so
        // worm.audioSource is not null here.
        worm.audioSource.clip = new AudioClip("Game_Worm_Loop");
        worm.audioSource.loop = true;
        worm.audioSource.playOnAwake = true;
        // The array holds eight enemy templates, in this order.
        return new Enemy[] { archer, eye, goat, juggernaut, shark, switcher, tank, worm };
    }

    static T EnemyPrefab<T>(string name, Transform prefabs, float hp, int price, AnimationCurve spawnCurve) where T : Enemy
    {
        // These defaults are shared by every enemy: speed 1, a double-spawn start of 0.3, a 16 ×
        // 16 hit box, and a sprite renderer and audio source of its own.
        T enemy = Add<T>(name, prefabs);
        enemy.HP = hp;
        enemy.price = price;
        enemy.speed = 1f;
        enemy.spawnCurve = spawnCurve;
        enemy.doubleSpawnStart = 0.3f;
        enemy.hitBox = new Vector2(16f, 16f);
        enemy.spriteRenderer = enemy.gameObject.AddComponent<SpriteRenderer>();
        enemy.audioSource = enemy.gameObject.AddComponent<AudioSource>();
        enemy.frames = new Frame[4];
        for (int i = 0; i < 4; i++)
        {
            // Four animation frames at times 0, 0.25, 0.5 and 0.75, each with a 16 × 16 sprite.
            enemy.frames[i] = new Frame { time = i / 4f, sprite = Sprite(16, 16) };
        }
        return enemy;
    }

    static GameObject BulletPrefab(string name, Transform prefabs, bool player, float speed)
    {
        Bullet bullet = Add<Bullet>(name, prefabs);
        bullet.player = player;
        bullet.speed = speed;
        // Bullets use a 2 × 4 sprite. Their speed and side come from the arguments.
        bullet.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite(2, 4);
        return bullet.gameObject;
    }

    static GameObject ExplosionPrefab(string name, Transform prefabs, string sound, float lifeTime)
    {
        Explosion explosion = Add<Explosion>(name, prefabs);
        explosion.sound = sound;
        explosion.lifeTime = lifeTime;
        // Every explosion follows the same curve, rising from 0 to 1 over time 0 to 1, and draws
        // three circles.
        explosion.explosionCurve = Curve(0f, 0f, 1f, 1f);
        explosion.audioSource = explosion.gameObject.AddComponent<AudioSource>();
        explosion.particlesSystem = explosion.gameObject.AddComponent<ParticleSystem>();
        explosion.explosionCircles = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            explosion.explosionCircles[i] = Add<SpriteRenderer>("Circle" + i, explosion.transform);
        }
        return explosion.gameObject;
    }

    static PowerBar Bar(string name, Transform parent)
    {
        PowerBar bar = Add<PowerBar>(name, parent);
        bar.barImage = NewImage("Bar", bar.transform);
        bar.barImage.sprite = Sprite(8, 16);
        bar.contentImage = NewImage("Content", bar.transform);
        bar.iconImage = NewImage("Icon", bar.transform);
        bar.iconImageHighlight = NewImage("IconHighlight", bar.transform);
        // Each bar's content image starts empty, with a fill of 0.
        bar.contentImage.fillAmount = 0f;
        return bar;
    }

    static Cursor NewCursor(Transform parent)
    {
        Cursor cursor = Add<Cursor>("Cursor", parent);
        cursor.cursorParts = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            // A cursor is four corner images.
            cursor.cursorParts[i] = NewImage("Corner" + i, cursor.transform);
        }
        return cursor;
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        // Passing false to SetParent keeps the new object's local position at zero under its
        // parent instead of preserving its world position.
        gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        // Add creates a child object named name under parent and returns the one component it
        // adds.
        return Make(name, parent).AddComponent<T>();
    }

    static Text NewText(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    static Image NewImage(string name, Transform parent)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = Sprite(8, 8);
        return image;
    }

    static Sprite Sprite(float width, float height)
    {
        return new Sprite(width, height);
    }

    static AudioClip[] Clips(params string[] names)
    {
        // Clips makes one clip per name, in the given order. Because of params, it can be called
        // with an array or with a list of names.
        List<AudioClip> clips = new List<AudioClip>();
        foreach (string name in names)
        {
            clips.Add(new AudioClip(name));
        }
        return clips.ToArray();
    }

    static AnimationEvent Event(float time, string function, string argument = null)
    {
        // The string argument defaults to null, for events whose function takes no string.
        return new AnimationEvent { time = time, functionName = function, stringParameter = argument };
    }

    // Pairs of time and value.
    static AnimationCurve Curve(params float[] pairs)
    {
        // The integer division drops an odd last number. For example, Curve(0, 0, 0.5, 1, 1, 0)
        // gives the keys (0, 0), (0.5, 1) and (1, 0).
        Keyframe[] keys = new Keyframe[pairs.Length / 2];
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i] = new Keyframe(pairs[i * 2], pairs[i * 2 + 1]);
        }
        return new AnimationCurve(keys);
    }

    static Gradient Gradient(Color from, Color to)
    {
        Gradient gradient = new Gradient();
        // Alpha is 1 at both ends, so only the colour changes along the gradient.
        gradient.SetKeys(new GradientColorKey[] { new GradientColorKey(from, 0f), new GradientColorKey(to, 1f) },
            new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) });
        return gradient;
    }

    static Vector2[] Grid(int size)
    {
        Vector2[] uv = new Vector2[size * size];
        for (int i = 0; i < uv.Length; i++)
        {
            // The column is i % size and the row is i / size, both integer division, and each is
            // then divided by size - 1. With size 5, i = 7 gives (0.5, 0.25).
            uv[i] = new Vector2(i % size / (size - 1f), i / size / (size - 1f));
        }
        return uv;
    }
}
