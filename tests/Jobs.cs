/*
 * Runs the built scene through real frames and inputs and checks what each job visibly does, from
 * boot through play, the shop, game over, pause, screen effects and the menus. Each test starts
 * from Game.Build, Game.Boot or Game.Play and moves on with Game.Frames, Game.Press and Game.Tilt.
 * It reads results from component fields, or from the text lines that Game.Capture collects, such
 * as "sound X", "anim X", "url X" or "scene X". Frame counts assume 60 frames a second, so 30
 * frames stand for half a second. A test that changes a static restores it in a finally block, so
 * a failed assertion cannot leave it changed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// One test for each job of ../shared/JOBS.md, in its order, played through the scene and the frame loop.
public class Jobs
{
    [Fact]
    public void BootLoadsSavedScoresAndVolumesThenShowsTheLogo()
    {
        // Building without booting lets the saved values be written before the first frame. That
        // first frame's boot then reads them, which is what the asserts after Frames(1) check.
        Game.Build();
        PlayerPrefs.SetString("Highscore_Name_0", "ZED");
        PlayerPrefs.SetInt("Highscore_Score_0", 30000);
        PlayerPrefs.SetFloat("MusicVolume", 0.5f);
        string output = Game.Capture(() => Game.Frames(1));
        Assert.Contains("anim ArcadeIn", output);
        Assert.Equal(GameState.ArcadeIn, Game.Core.gameState);
        Assert.Equal(19, AudioManager.Instance.soundsNames.Count);
        Assert.Equal(0.5f, AudioManager.Instance.musicAudioSource.volume);
        // Sixty more frames, one second, end the ArcadeIn animation and hand over to the logo.
        Game.Frames(60);
        Assert.Equal(GameState.Logo, Game.Core.gameState);
        // Only the first slot was saved: the others keep their defaults.
        Assert.Equal(new[] { "ZED 030000", "ALX 015000", "BRO 010000", "RIC 008000", "SJW 005000" },
            Game.Core.score.GetLeaderboardText().Split('\n'));
    }

    [Fact]
    public void PressesLeadThroughStoryAndIntroAndTheSecondIntroPressSkips()
    {
        Core core = Game.Boot();
        // From the logo a Beam press opens the story.
        Game.Press("Beam");
        Assert.Equal(GameState.Story, core.gameState);
        AnimatedColorSwap colors = Object.FindObjectOfType<AnimatedColorSwap>();
        // The colour cycle is set partway through and going down, so the checks below pass only if
        // the intro's reset sets both fields.
        colors.value = 0.7f;
        colors.direction = -1;
        // A horizontal tilt also counts as a press and moves the story on to the intro.
        Game.Tilt("Horizontal", 1f);
        Assert.Equal(GameState.Intro, core.gameState);
        // The intro's NewGame event restarts the colour cycle at -0.5, going up.
        Assert.Equal(1, colors.direction);
        // One frame at 0.01 a frame has passed since the reset, so -0.5 + 0.01 = -0.49.
        Assert.Equal(-0.49f, colors.value, 4);
        // The first press only fades in the skip prompt, to above 0.9, and staying in Intro shows
        // that it did not skip.
        Game.Press("Shield");
        Assert.Equal(GameState.Intro, core.gameState);
        Assert.True(core.skipIntro.fade > 0.9f);
        Game.Press("Shield");
        Assert.Equal(GameState.Gameplay, core.gameState);
        // Gameplay begins with exactly one enemy on the field.
        Assert.Single(core.enemiesManager.enemies);
    }

    [Fact]
    public void StickAndButtonsMoveTheShipAndRunShieldAndBeamFromFullBars()
    {
        Core core = Game.Play();
        // Stopping and clearing the enemies keeps the lanes empty and the ship alive while the
        // inputs are checked.
        core.enemiesManager.Stop();
        core.enemiesManager.Reset();
        Ship ship = core.ship;
        // Two tilts left from the middle lane stop at lane -1, because the grid stops at its edge.
        // Lanes sit 36 units apart, so the ship is at x -36.
        Game.Tilt("Horizontal", -1f);
        Game.Tilt("Horizontal", -1f);
        Assert.Equal(-1, ship.gridPosition);
        Assert.Equal(-36f, ship.transform.localPosition.x);
        // Three tilts right from -1 stop at lane 1, x 36, by the same edge rule.
        Game.Tilt("Horizontal", 1f);
        Game.Tilt("Horizontal", 1f);
        Game.Tilt("Horizontal", 1f);
        Assert.Equal(1, ship.gridPosition);
        Assert.Equal(36f, ship.transform.localPosition.x);

        // The bar is not full yet, so this press starts nothing; a power only starts from a full
        // bar.
        Game.Press("Shield");
        Assert.False(ship.shieldBar.inUse);
        Assert.False(ship.shield.gameObject.activeSelf);
        ship.shieldBar.amount = 1f;
        // A downward tilt is the stick form of the shield input, so it starts the shield once the
        // bar is full.
        Game.Tilt("Vertical", -1f);
        Assert.True(ship.shieldBar.inUse);
        Assert.True(ship.shield.active);
        // The pressed button sank to 100 and rises 5 a frame.
        Assert.Equal(90f, core.mesh.GetBlendShapeWeight(1), 3);
        ship.cannonBar.amount = 1f;
        Game.Press("Beam");
        Assert.True(ship.cannonBar.inUse);
        Assert.True(ship.cannon.active);

        // Drained empty, the shield fades away; the bar then refills to a reload.
        ship.shieldBar.amount = 0.01f;
        // Thirty frames use up the last 0.01 and let the shield finish fading out.
        string output = Game.Capture(() => Game.Frames(30));
        Assert.False(ship.shieldBar.inUse);
        Assert.False(ship.shield.gameObject.activeSelf);
        Assert.Contains("sound Game_Shield_End", output);
        // From 0.999 the bar reaches 1 within 30 frames. The reload sound plays once, on becoming
        // full, and not on every later full frame.
        ship.shieldBar.amount = 0.999f;
        output = Game.Capture(() => Game.Frames(30));
        Assert.Equal(1f, ship.shieldBar.amount);
        Assert.Single(output.Split('\n'), l => l == "sound Game_Reloaded");
    }

    [Fact]
    public void EnemiesOfEveryKindComeDownTheLanesInSinglesAndDoublesAndAct()
    {
        Core core = Game.Play(4);
        EnemiesManager manager = core.enemiesManager;
        // Without collisions nothing is destroyed, so every spawn stays in the list.
        core.collisionManager.enabled = false;
        // Starting high lets all eight kinds checked below turn up within the 1200 frames.
        manager.difficulty = 0.8f;
        // Enemies keep to their lanes in a field away from the origin.
        core.ship.transform.parent.localPosition = new Vector3(8f, 4f, 0f);
        int doubles = 0;
        // The one switcher on the field at the start is sampled every frame to show that it
        // changes lane.
        Switcher switcher = manager.enemies.OfType<Switcher>().Single();
        var switcherLanes = new HashSet<int>();
        string output = Game.Capture(() =>
        {
            // 1200 frames are 20 seconds of play.
            for (int i = 0; i < 1200; i++)
            {
                // New enemies are appended, so the entries past the old count are exactly what
                // this frame spawned.
                int before = manager.enemies.Count;
                Engine.RunFrame();
                Enemy[] spawned = manager.enemies.Skip(before).ToArray();
                foreach (Enemy enemy in spawned)
                {
                    // Every spawn enters at the top, y 96, in one of the three lanes.
                    Assert.Equal(96f, enemy.transform.localPosition.y);
                    Assert.Contains(enemy.transform.localPosition.x, new[] { -36f, 0f, 36f });
                }
                // Two spawns in one frame form a double: the same kind in two different lanes.
                if (spawned.Length == 2)
                {
                    doubles++;
                    Assert.Equal(spawned[0].name, spawned[1].name);
                    Assert.NotEqual(spawned[0].transform.localPosition.x, spawned[1].transform.localPosition.x);
                }
                switcherLanes.Add(switcher.gridPosition);
            }
        });
        // Twenty seconds of play raise the difficulty from 0.8 by 0.108.
        Assert.Equal(0.908f, manager.difficulty, 4);
        Assert.InRange(doubles, 1, 10);
        Assert.Equal(8, manager.enemies.Select(e => e.name).Distinct().Count());
        foreach (string sound in new[] { "Archer_Fire", "Eye_Fire", "Juggernaut_Charge", "Tank_Shield", "Shark_Charge", "Worm_Loop" })
            Assert.Contains("sound Game_" + sound + "\n", output);
        // Every shot of an archer or an eye is an enemy bullet.
        Assert.Equal(output.Split('\n').Count(l => l == "sound Game_Archer_Fire" || l == "sound Game_Eye_Fire"),
            BulletsManager.Instance.bullets.Count(b => !b.player));
        Assert.True(switcherLanes.Count >= 2);
        // Worms and switchers are the only enemies allowed off the lane grid, and at least one
        // worm sits between lanes.
        Assert.Contains(manager.enemies.OfType<Worm>(), w => w.transform.localPosition.x % 36f != 0f);
        Assert.All(manager.enemies.Where(e => !(e is Worm || e is Switcher)), e => Assert.Contains(e.transform.localPosition.x, new[] { -36f, 0f, 36f }));
        Tank tank = manager.enemies.OfType<Tank>().First();
        // The tank stops at 0.9 of its way down with its shield up, and with collisions off it
        // keeps its full 20 HP.
        Assert.Equal(0.9f, tank.movingPos);
        // It holds above where the ship's bullets start, so they can reach it.
        Assert.InRange(tank.transform.localPosition.y, core.ship.transform.localPosition.y + 8f, 96f);
        Assert.True(tank.shield.gameObject.activeSelf);
        Assert.Equal(20f, tank.HP);
    }

    [Fact]
    public void BulletsKillAGoatForItsPriceAndTheBonusDoublesTheShipsDamage()
    {
        Core core = Game.Boot(6);
        Game.Press("Shield");
        Game.Press("Shield");
        // Bullets and the bonus keep to their lanes in a field away from the origin.
        core.ship.transform.parent.localPosition = new Vector3(8f, 4f, 0f);
        EnemiesManager manager = core.enemiesManager;
        // The first bonus comes after a second of play instead of 10 to 29.
        manager.bonusSpawnTime = 1;
        // The ship fires with no input here, so within three seconds the goat comes down the
        // middle lane and is shot there.
        Game.Frames(180);
        Enemy goat = manager.enemies.Single();
        Assert.Equal("Goat", goat.name);
        Assert.Equal(0f, goat.transform.localPosition.x);
        string output = Game.Capture(() => Game.Frames(60));
        Assert.Empty(manager.enemies);
        // The goat's price of 50 is added to both score and money.
        Assert.Equal(50, core.score.score);
        Assert.Equal(50, core.score.money);
        Transform explosions = core.collisionManager.explosionsPath;
        // A kill spawns the explosion first and then the coin particles, which emit 2.
        Assert.Equal(new[] { "Explosion", "Coins" }, explosions.Cast<Transform>().Select(t => t.name));
        Assert.Equal(2, explosions.GetChild(1).GetComponent<ParticleSystem>().emittedCount);
        Assert.Equal("+50", core.collisionManager.scorePopUpPath.GetChild(0).GetComponent<Text>().text);
        Assert.Single(UVDistort.Instance.distortions);
        // The kill also adds one screen distortion and a shake between 1.5 and 2.
        Assert.InRange(Shake.Instance.shakeMagnitude, 1.5f, 2f);
        Assert.Contains("sound Game_Enemy_Hit\n", output);
        Assert.Contains("sound Game_Enemy_Explosion\n", output);
        Assert.Contains("vibration motor 0 level 1 for 0.1 s\n", output);

        Bonus bonus = manager.bonuses.Single();
        // A bonusSpawnTime of 1 has already brought the bonus out, in lane 1 at x 36.
        Assert.Equal(36f, bonus.transform.localPosition.x);
        manager.Stop();
        // The ship moves into the bonus's lane. The loop stops on the first frame with no bonus
        // left, or after 300 frames.
        Game.Tilt("Horizontal", 1f);
        output = Game.Capture(() =>
        {
            for (int i = 0; i < 300 && manager.bonuses.Count > 0; i++)
                Engine.RunFrame();
        });
        Assert.Empty(manager.bonuses);
        Assert.True(core.ship.bonusBar.gameObject.activeSelf);
        Assert.Contains("sound Game_Coins\n", output);
        Assert.Contains("sound Game_Bonus\n", output);
        Game.Frames(15);
        // Ship bullets deal 2 (see the collision rule in Rules), so the 4 here shows the bonus
        // doubling.
        Assert.Equal(4, BulletsManager.Instance.bullets.Last().damage);
    }

    [Fact]
    public void AtDistance200TheFieldClearsAndTheShopSellsABiggerShieldThenTheNextStageStarts()
    {
        Core core = Game.Play(6);
        EnemiesManager manager = core.enemiesManager;
        // Moving the ship to lane 1 keeps the goat in lane 0 out of its way.
        Game.Tilt("Horizontal", 1f);
        // At 0.1 short of 200 the stage end comes within a few frames.
        core.distance = 199.9f;
        // The goat passes by in lane 0 and leaves; no enemy comes after it.
        string output = Game.Capture(() =>
        {
            // The loop stops as soon as the state leaves Gameplay. At most one enemy on any frame
            // shows that nothing spawns after the goat.
            for (int i = 0; i < 300 && core.gameState == GameState.Gameplay; i++)
            {
                Assert.True(manager.enemies.Count <= 1);
                Engine.RunFrame();
            }
        });
        Assert.Equal(GameState.Upgrade, core.gameState);
        // A new stage resets the distance and puts the ship back in the middle lane.
        Assert.Equal(0f, core.distance);
        Assert.Equal(0, core.ship.gridPosition);
        // The shop animation is not in the frames that reached Upgrade; it plays only in the next
        // 60.
        Assert.DoesNotContain("anim UpgradeIn", output);
        output = Game.Capture(() => Game.Frames(60));
        Assert.Contains("anim UpgradeIn\n", output);
        Assert.True(core.upgrade.active);

        core.score.money = 800;
        // The cursor starts on the shield item, priced 750. That leaves 800 - 750 = 50 and doubles
        // the shield's maximum from 1 to 2.
        Game.Press("Beam");
        Assert.Equal(50, core.score.money);
        Assert.Equal(2f, core.ship.shieldBar.maxAmount);
        // Two steps right reach the third item, and pressing it closes the shop.
        Game.Tilt("Horizontal", 1f);
        Game.Tilt("Horizontal", 1f);
        output = Game.Capture(() => Game.Press("Beam"));
        Assert.Contains("anim UpgradeOut\n", output);
        Assert.False(core.upgrade.active);
        // Half a second after the shop closes, the next stage starts with one enemy.
        Game.Frames(30);
        Assert.Equal(GameState.Gameplay, core.gameState);
        Assert.Single(manager.enemies);
    }

    [Fact]
    public void ADestroyedShipLeadsToNameEntryAndASavedHighscoreThenAFreshRound()
    {
        Core core = Game.Play();
        // With enemies stopped, only the bullet below can end the round.
        core.enemiesManager.Stop();
        // 9000 beats the table's lowest score, 5000, so the round goes to name entry.
        core.score.AddScore(9000);
        string output = Game.Capture(() =>
        {
            // A type-1 bullet four units above the ship hits it within one frame and destroys it.
            BulletsManager.Instance.Spawn(core.ship.transform.localPosition + new Vector3(0f, 4f, 0f), 1);
            Game.Frames(1);
        });
        Assert.Equal(GameState.GameOver, core.gameState);
        Assert.False(core.ship.gameObject.activeSelf);
        Assert.Contains("sound Voice_GameOver\n", output);
        // A press in the first second is ignored; after it a press skips to the name entry.
        Game.Press("Beam");
        Game.Frames(30);
        Assert.Equal(GameState.GameOver, core.gameState);
        Game.Frames(30);
        // This press comes after the first second, so it is accepted, and one frame later name
        // entry is open.
        Game.Press("Beam");
        Game.Frames(1);
        Assert.Equal(GameState.EnterName, core.gameState);
        Assert.Equal("009000", core.enterName.scoreText.text);

        // Beam raises the first letter from A to B and the tilt right moves to the second letter.
        // Two tilts up make it C, and two tilts left go from letter 1 to 0 and then wrap to OK.
        // The last Beam confirms BCA.
        Game.Press("Beam");
        Game.Tilt("Horizontal", 1f);
        Game.Tilt("Vertical", 1f);
        Game.Tilt("Vertical", 1f);
        Game.Tilt("Horizontal", -1f);
        Game.Tilt("Horizontal", -1f);
        Game.Press("Beam");
        Game.Frames(30);
        Assert.Equal(GameState.Leaderboard, core.gameState);
        // 9000 goes between BRO 10000 and RIC 8000 and SJW 5000 drops off. No first slot was saved
        // this time, so MAX 020000 heads the table.
        Assert.Equal(new[] { "MAX 020000", "ALX 015000", "BRO 010000", "BCA 009000", "RIC 008000" },
            core.score.GetLeaderboardText().Split('\n'));
        Assert.Equal("BCA", core.leaderboard.highscoreLines[3].nameText.text);
        Assert.Equal("009000", core.leaderboard.highscoreLines[3].scoreText.text);
        // The save file holds one tab-separated key and value per line.
        Assert.Contains("Highscore_Name_3\tBCA", File.ReadAllText(Path.Combine(Game.Folder, "PlayerPrefs.txt")));

        // A Shield press on the leaderboard starts a fresh round, with score 0 and the ship shown
        // again.
        Game.Press("Shield");
        Game.Frames(30);
        Assert.Equal(GameState.Intro, core.gameState);
        Assert.Equal(0, core.score.score);
        Assert.True(core.ship.gameObject.activeSelf);
        // Rebuilding while keeping the files shows the new scene reading the saved table back.
        Game.Build(keep: true);
        Game.Frames(1);
        Assert.Equal("BCA", Game.Core.score.highscores[3].name);
        Assert.Equal(9000, Game.Core.score.highscores[3].score);
    }

    [Fact]
    public void PauseStopsTimePressesAndLoopingSoundsUntilPressedAgain()
    {
        Core core = Game.Play(1);
        Worm worm = core.enemiesManager.enemies.OfType<Worm>().Single();
        AudioSource hum = Object.FindObjectOfType<PauseSound>().GetComponent<AudioSource>();
        Assert.True(worm.audioSource.isPlaying);
        Assert.True(hum.isPlaying);
        // Pausing sets timeScale to 0 and pauses looping audio, both the worm's and the pause hum.
        Game.Press("Pause");
        Assert.True(core.pause.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(worm.audioSource.isPlaying);
        Assert.False(hum.isPlaying);
        Vector3 position = worm.transform.localPosition;
        float distance = core.distance;
        // During the pause a tilt is ignored and 30 frames move nothing, including the distance.
        Game.Tilt("Horizontal", 1f);
        Game.Frames(30);
        Assert.Equal(0, core.ship.gridPosition);
        Assert.Equal(position, worm.transform.localPosition);
        Assert.Equal(distance, core.distance);
        // A second Pause press restores time and audio, and the next tilt moves the ship again.
        Game.Press("Pause");
        Assert.False(core.pause.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(worm.audioSource.isPlaying);
        Assert.True(hum.isPlaying);
        Game.Tilt("Horizontal", 1f);
        Assert.Equal(1, core.ship.gridPosition);
    }

    [Fact]
    public void HardModeSpeaksAndStartsTheNextRoundAtDifficulty08()
    {
        Core core = Game.Play();
        core.enemiesManager.Stop();
        // The key turns trailer mode on with a voice line and leaves the current difficulty below
        // 0.01.
        string output = Game.Capture(() => Game.Press("SuperHardMode"));
        Assert.True(ForTrailer.trailer);
        Assert.Contains("sound Voice_BanishThem\n", output);
        Assert.True(core.enemiesManager.difficulty < 0.01f);
        // A round without a highscore ends on the leaderboard; a press starts the next one.
        BulletsManager.Instance.Spawn(core.ship.transform.localPosition + new Vector3(0f, 4f, 0f), 1);
        Game.Frames(130);
        Assert.Equal(GameState.Leaderboard, core.gameState);
        Game.Press("Shield");
        Game.Frames(30);
        Assert.Equal(GameState.Intro, core.gameState);
        // While trailer mode is on, the next round starts at 0.8.
        Assert.Equal(0.8f, core.enemiesManager.difficulty);
        // A second press turns trailer mode off, with a different voice line.
        output = Game.Capture(() => Game.Press("SuperHardMode"));
        Assert.False(ForTrailer.trailer);
        Assert.Contains("sound Voice_GodSpeed\n", output);
    }

    [Fact]
    public void TheScreenshotKeyFreezesTimeAndWritesTwoFilesARun()
    {
        Game.Boot();
        // Starting a screenshot run freezes time until the run ends.
        Game.Press("TakeScreenshot");
        Assert.True(ScreenshotMaker.takingScreenshot);
        Assert.Equal(0f, Time.timeScale);
        // Ignored while a run is in progress.
        Game.Press("TakeScreenshot");
        // Ten frames finish the run and set time back to 1.
        Game.Frames(10);
        Assert.False(ScreenshotMaker.takingScreenshot);
        Assert.Equal(1f, Time.timeScale);
        Game.Press("TakeScreenshot");
        Game.Frames(10);
        // Two runs make four files: the first number counts runs and the second counts the files
        // within a run.
        Assert.Equal(new[] { "Screenshot0_0.png", "Screenshot0_1.png", "Screenshot1_0.png", "Screenshot1_1.png" },
            Directory.GetFiles(Game.Folder, "Screenshot*").Select(Path.GetFileName).OrderBy(n => n));
    }

    [Fact]
    public void SoundsVoicesRandomPicksMusicAndThePlaylistPlayByName()
    {
        Game.Boot();
        AudioManager audio = AudioManager.Instance;
        string output = Game.Capture(() =>
        {
            audio.PlaySound("Game_Coins");
            audio.PlayReadSound("Arcade_Button_2");
            Object.FindObjectOfType<AnimationEvents>().PlaySound("Game_Bonus");
        });
        // Each call writes one sound line, in call order, including the one routed through
        // AnimationEvents.
        Assert.Equal("sound Game_Coins\nsound Arcade_Button_2\nsound Game_Bonus\n", output);
        output = Game.Capture(() =>
        {
            // Given two names, each call plays one of them, and 20 calls are expected to show
            // both.
            for (int i = 0; i < 20; i++)
                audio.PlaySound("GameUI_Move", "GameUI_Select");
        });
        Assert.Contains("sound GameUI_Move\n", output);
        Assert.Contains("sound GameUI_Select\n", output);
        // A text sound gets a pitch between 0.9 and 1.1 other than exactly 1.
        audio.PlayTextSound("Game_Bonus");
        Assert.InRange(audio.soundAudioSource.pitch, 0.9f, 1.1f);
        Assert.NotEqual(1f, audio.soundAudioSource.pitch);
        // Over half a second, the music drops through the LowMusic snapshot. Normal returns
        // between frames 25 and 35 and the pitch goes back to 1.
        output = Game.Capture(() => audio.PlaySoundLowMusic("Voice_GodSpeed", 0.5f));
        Assert.Equal("sound Voice_GodSpeed\nsnapshot LowMusic\n", output);
        Assert.DoesNotContain("snapshot", Game.Capture(() => Game.Frames(25)));
        Assert.Contains("snapshot Normal\n", Game.Capture(() => Game.Frames(10)));
        Assert.Equal(1f, audio.soundAudioSource.pitch);

        // PlayMusicSmooth logs its clip as a sound line.
        output = Game.Capture(() => audio.PlayMusicSmooth("Leaderboard"));
        Assert.Equal("sound Leaderboard\n", output);
        audio.PlayMusic("Leaderboard");
        Assert.True(audio.musicAudioSource.isPlaying);
        Assert.Equal("Leaderboard", audio.musicAudioSource.clip.name);
        // With freePlay off, the music loops, and ChangeTrack starts playlist track 0 through a
        // crossfade on the transition source.
        audio.freePlay = false;
        Assert.True(audio.musicAudioSource.loop);
        audio.ChangeTrack();
        Assert.Equal(0, audio.currentTrackInPlaylist);
        Assert.True(audio.transitionInProgress);
        Assert.True(audio.musicTransitionSource.isPlaying);
    }

    [Fact]
    public void ScreenEffectsMoveWithTheFrames()
    {
        Game.Boot();
        AnimatedColorSwap colors = Object.FindObjectOfType<AnimatedColorSwap>();
        RawImage background = Object.FindObjectOfType<BGScroll>().rawImage;
        Transform bridge = Object.FindObjectOfType<Bridge>().transform;
        Transform model = Object.FindObjectOfType<SlightRotate>().transform;
        UpscaleRenderTexture upscale = Object.FindObjectOfType<UpscaleRenderTexture>();
        Mesh mesh = UVDistort.Instance.meshFilter.mesh;
        Vector2[] flat = mesh.uv;
        float value = colors.value;
        float bridgeY = bridge.localPosition.y;
        Quaternion rotation = model.localRotation;
        // One red texel at (1, 2) in the 128-wide render texture.
        upscale.renderTexture.pixels[1 + 2 * 128] = Color.red;
        UVDistort.Instance.Add(new Vector2(0f, 0f), 64f, 1f, 1f);
        Shake.Instance.shakeMagnitude = 2f;
        Game.Frames(10);
        // The colour value rises 0.01 a frame, so 0.1 in ten frames, and the shader's lerp value
        // follows it.
        Assert.Equal(value + 0.1f, colors.value, 4);
        Assert.Equal(colors.value, colors.material.GetFloat("_ColorsLerp"));
        Assert.Equal(256, colors.material.GetTexture("_ColorPalette").width);
        // The bridge moves down 1 unit a frame.
        Assert.Equal(bridgeY - 10f, bridge.localPosition.y, 3);
        Assert.NotEqual(rotation, model.localRotation);
        Color[] pixels = upscale.texture.GetPixels();
        // The 256-wide output doubles each texel into a 2×2 block, so (1, 2) covers x 2–3 and y
        // 4–5 while (4, 4) stays unpainted.
        foreach (int index in new[] { 2 + 4 * 256, 3 + 4 * 256, 2 + 5 * 256, 3 + 5 * 256 })
            Assert.Equal(Color.red, pixels[index]);
        Assert.NotEqual(Color.red, pixels[4 + 4 * 256]);
        Assert.NotEqual(flat, mesh.uv);
        Assert.Equal(0.5f, ScreenLightColor.Instance.boost, 3);
        Assert.Equal(Color.Lerp(Color.gray, Color.white, ScreenLightColor.Instance.boost), ScreenLightColor.Instance.screenLight.color);
        // Ten frames halve the shake from 2 to 1, and the offset stays within that magnitude.
        Assert.Equal(1f, Shake.Instance.shakeMagnitude, 3);
        Assert.InRange(Shake.Instance.transform.localPosition.x, -1f, 1f);
        Game.Frames(55);
        // After 65 frames the one-second distortion has ended and the UVs are flat again.
        Assert.Equal(flat, mesh.uv);
        // 126 frames scroll 2.1 textures: 0.1 after the wraps, snapped to 13 of 128 texels.
        Assert.Equal(13f / 128f, background.uvRect.y);
    }

    [Fact]
    public void TitlesTouchControlsFpsSpritesExplosionsAndPopUpsFollowTheGame()
    {
        Core core = Game.Boot();
        Text title = Object.FindObjectOfType<ScreenButton>().titleText;
        GameObject touch = Object.FindObjectOfType<ScreenButtons>().content;
        // After the first frame the button reads START with touch controls hidden; a Shield press
        // turns it to SKIP and shows them.
        Game.Frames(1);
        Assert.Equal("START", title.text);
        Assert.False(touch.activeSelf);
        Game.Press("Shield");
        Assert.Equal("SKIP", title.text);
        Assert.True(touch.activeSelf);
        // A portrait screen and debug mode are set here and restored in finally, so other tests
        // keep the landscape defaults.
        Screen.width = 1080;
        Screen.height = 1920;
        Global.debug = true;
        try
        {
            Game.Frames(31);
            Assert.False(touch.activeSelf);
            Assert.Equal("fps:60 avr:0 min:60", Object.FindObjectOfType<FPS>().GetComponent<Text>().text);
        }
        finally
        {
            Screen.width = 1920;
            Screen.height = 1080;
            Global.debug = false;
        }
        SpriteAnimator sprites = Object.FindObjectOfType<SpriteAnimator>();
        // A fractional frame shows the sprite at its whole part, so 1.5 shows sprite 1.
        sprites.frame = 1.5f;
        Game.Frames(1);
        Assert.Same(sprites.sprites[1], sprites.SR.sprite);

        CollisionManager collisions = core.collisionManager;
        // The explosion and the score pop-up are spawned straight from the pool to check their own
        // timing.
        Explosion explosion = ObjectPool.Spawn(collisions.explosionPrefab, collisions.explosionsPath).GetComponent<Explosion>();
        Text popUp = ObjectPool.Spawn(collisions.scorePopUpPrefab, collisions.scorePopUpPath).GetComponent<Text>();
        Game.Frames(10);
        // A sixth of their life: the inner circle has grown and faded, the outer is at 2 of 3.
        Assert.Equal(1f, explosion.explosionCircles[0].transform.localScale.x, 3);
        Assert.Equal(0f, explosion.explosionCircles[0].color.a, 3);
        Assert.Equal(2f, explosion.explosionCircles[2].transform.localScale.x, 3);
        Assert.Equal(5f / 6f, popUp.color.a, 3);
        Game.Frames(55);
        // After 65 frames both have outlived their 60-frame life. The explosion has been despawned
        // and the pop-up destroyed, which Unity's == null detects.
        Assert.Equal(0, collisions.explosionsPath.childCount);
        Assert.True(popUp == null);
    }

    [Fact]
    public void MenuScreensSlideInAndBackWithTheCursorOnTheirFirstControl()
    {
        Game.Boot();
        // The menu is built by hand: two panels, a cursor, the screen manager and a SetCursor
        // aimed at the Play button.
        GameObject menu = new GameObject("Menu");
        SelectCursor cursor = new GameObject("Cursor").AddComponent<SelectCursor>();
        CanvasGroup main = Panel("Main", menu, out Button play, new Vector3(0f, 10f, 0f));
        CanvasGroup options = Panel("Options", menu, out Button back, new Vector3(5f, -20f, 0f));
        SubSceneManager screens = menu.AddComponent<SubSceneManager>();
        screens.selectCursor = cursor;
        screens.elements = new[] { main, options };
        // Screen i slides in from x positions[i], so Options enters at 100.
        screens.positions = new[] { -100f, 100f };
        SetCursor setCursor = menu.AddComponent<SetCursor>();
        setCursor.selectCursor = cursor;
        setCursor.target = play;
        setCursor.subSceneManager = screens;
        // After one frame only screen 0 is active and Play is selected.
        Game.Frames(1);
        Assert.False(options.gameObject.activeSelf);
        Assert.Same(play, Selectable.selected);

        screens.ChangeScreen(1);
        Assert.True(options.gameObject.activeSelf);
        Assert.Equal(100f, options.transform.localPosition.x);
        Assert.Same(back, Selectable.selected);
        // The cursor goes to the button's world position: the panel at x 100 plus the button at
        // (5, -20) gives (105, -20, 0).
        Assert.Equal(new Vector3(105f, -20f, 0f), cursor.transform.position);
        // A change takes about 20 frames. At frame 10 it is still going and only the incoming
        // panel takes input. By frame 21 the old panel is hidden and the new one sits at x 0,
        // fully opaque.
        Game.Frames(10);
        Assert.True(screens.transiationInProgress);
        Assert.False(main.interactable);
        Assert.True(options.interactable);
        Game.Frames(11);
        Assert.False(screens.transiationInProgress);
        Assert.False(main.gameObject.activeSelf);
        Assert.Equal(0f, options.transform.localPosition.x);
        Assert.Equal(1f, options.alpha);

        // Going back runs the same slide in reverse and puts the selection back on Play.
        screens.BackButton();
        Game.Frames(21);
        Assert.Equal(0, screens.currentScreen);
        Assert.True(main.gameObject.activeSelf);
        Assert.False(options.gameObject.activeSelf);
        Assert.Same(play, Selectable.selected);
        // ReturnBack selects the SetCursor target again after the selection has been cleared.
        Selectable.selected = null;
        setCursor.ReturnBack();
        Assert.Same(play, Selectable.selected);
    }

    /// <summary>
    /// Makes a named panel under parent with one button at the given local position, registers that
    /// button as the panel's cursor target, and returns the panel's new CanvasGroup.
    /// </summary>
    static CanvasGroup Panel(string name, GameObject parent, out Button button, Vector3 at)
    {
        GameObject panel = new GameObject(name);
        panel.transform.SetParent(parent.transform, false);
        button = new GameObject(name + "Button").AddComponent<Button>();
        button.transform.SetParent(panel.transform, false);
        button.transform.localPosition = at;
        SelectCursorTarget target = panel.AddComponent<SelectCursorTarget>();
        target.selectable = button;
        return panel.AddComponent<CanvasGroup>();
    }

    [Fact]
    public void ButtonHandlersCycleClearOpenLoadInvokePlayAndToggle()
    {
        Game.Boot();
        GameObject ui = new GameObject("Handlers");
        CycleSpriteButton cycle = ui.AddComponent<CycleSpriteButton>();
        cycle.image = ui.AddComponent<Image>();
        cycle.sprites = new[] { new Sprite(8, 8), new Sprite(8, 8), new Sprite(8, 8) };
        // Each Increase steps one sprite, and three steps wrap the three sprites back to index 0.
        cycle.Increase();
        Assert.Same(cycle.sprites[1], cycle.image.sprite);
        cycle.Increase();
        cycle.Increase();
        Assert.Equal(0, cycle.Selected);
        Assert.Same(cycle.sprites[0], cycle.image.sprite);

        // Saving scores first puts something in the file for Clear to empty.
        Game.Core.score.SaveScore();
        ui.AddComponent<ClearPlayerPrefs>().Clear();
        Assert.Equal("", File.ReadAllText(Path.Combine(Game.Folder, "PlayerPrefs.txt")));

        IxlelinLogo logo = ui.AddComponent<IxlelinLogo>();
        logo.sceneName = "Game";
        EventsArray events = ui.AddComponent<EventsArray>();
        // EventsArray.Invoke(i) fires only events[i], so the listener on index 1 runs once.
        events.events = new[] { new UnityEvent(), new UnityEvent() };
        int invoked = 0;
        events.events[1].AddListener(() => invoked++);
        string output = Game.Capture(() =>
        {
            ui.AddComponent<RateMe>().Rate();
            ui.AddComponent<WWWLink>().OpenURL("https://example.com");
            logo.ChangeScene();
            ui.AddComponent<PlaySound>().Play("Game_Coins");
            ui.GetComponent<PlaySound>().PlayReal("Arcade_Button_0");
            events.Invoke(1);
        });
        // URL openings, the scene change and the sounds are each logged as one line, in call
        // order.
        Assert.Equal("url market://details?id=YOUR_ID\nurl https://example.com\nscene Game\nsound Game_Coins\nsound Arcade_Button_0\n", output);
        Assert.Equal(1, invoked);

        // Each "Menu" press toggles buttonToToggle's enabled flag and clicks buttonToInvoke once.
        ToggleKey key = ui.AddComponent<ToggleKey>();
        key.button = "Menu";
        key.buttonToToggle = new GameObject("Toggled").AddComponent<Button>();
        key.buttonToInvoke = new GameObject("Clicked").AddComponent<Button>();
        int clicks = 0;
        key.buttonToInvoke.onClick.AddListener(() => clicks++);
        Game.Press("Menu");
        Assert.False(key.buttonToToggle.enabled);
        Game.Press("Menu");
        Assert.True(key.buttonToToggle.enabled);
        Assert.Equal(2, clicks);
    }
}
