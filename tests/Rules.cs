/*
 * Checks the rules beneath the game's jobs one component at a time: the highscore table, name
 * entry, power bars, collisions, enemy picking, the shop, the object pool, events, audio and the
 * easing function. Most tests boot the scene through Game, call the component's methods directly
 * with chosen values, and step frames only where timing matters. ToolsFade needs no scene at all.
 * Spawn puts a goat on the field the way the enemy manager does, so collisions can be checked lane
 * by lane.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class Rules
{
    [Fact]
    public void Score_ATieGoesAboveTheLastPlaceDropsAndTheTableSurvivesAFreshScene()
    {
        Score score = Game.Boot().score;
        // The lowest default entry is 5000. One point less fails the check and an equal score
        // passes it.
        score.score = 4999;
        Assert.False(score.CheckIfHighscore());
        score.score = 5000;
        Assert.True(score.CheckIfHighscore());
        score.score = 10000;
        // TIE's 10000 goes above the equal BRO and pushes SJW off. TOP then takes first place and
        // pushes RIC off. LOW's 100 never enters.
        score.SaveHighscore("TIE");
        score.score = 30000;
        score.SaveHighscore("TOP");
        score.score = 100;
        score.SaveHighscore("LOW");
        string[] table = { "TOP 030000", "MAX 020000", "ALX 015000", "TIE 010000", "BRO 010000" };
        Assert.Equal(table, score.GetLeaderboardText().Split('\n'));
        // Rebuilding with the files kept gives the same table, so it is saved as well as shown.
        Game.Build(keep: true);
        Game.Frames(1);
        Assert.Equal(table, Game.Core.score.GetLeaderboardText().Split('\n'));
    }

    [Fact]
    public void EnterName_LettersAndCursorWrapBothWaysAndOnlyUpOnOkConfirms()
    {
        EnterName name = Game.Boot().enterName;
        name.active = true;
        // Buttons 1 and 2 turn the letter under the cursor down and up, with wrap: A down gives Z,
        // and Z up gives A.
        name.ButtonPressed(1);
        Assert.Equal("Z", name.charTexts[0].text);
        name.ButtonPressed(2);
        Assert.Equal("A", name.charTexts[0].text);
        // Button 0 moves the cursor left, wrapping from letter 0 to the OK slot, 3. That slot's
        // cursor is 64 wide at y -24.
        name.ButtonPressed(0);
        Assert.Equal(3, name.cursorPosition);
        Assert.Equal(new Vector3(0f, -24f, 0f), name.cursor.transform.localPosition);
        Assert.Equal(new Vector2(64f, 16f), name.cursor.size);
        // Down on OK does not confirm.
        name.ButtonPressed(1);
        Assert.True(name.active);
        // Button 3 moves right and wraps from OK back to letter 0. One more step and an up then
        // make the middle letter B.
        name.ButtonPressed(3);
        Assert.Equal(0, name.cursorPosition);
        name.ButtonPressed(3);
        name.ButtonPressed(2);
        Assert.Equal(new[] { "A", "B", "A" }, name.charTexts.Select(t => t.text));
        Assert.Equal(new Vector3(0f, 0f, 0f), name.cursor.transform.localPosition);
        Assert.Equal(new Vector2(16f, 16f), name.cursor.size);
        name.ButtonPressed(3);
        name.ButtonPressed(3);
        // Up on OK confirms with a sound and the out animation, and turns the entry inactive.
        string output = Game.Capture(() => name.ButtonPressed(2));
        Assert.Equal("sound GameUI_Select\nanim EnterNameOut\n", output);
        Assert.False(name.active);
        // Once inactive, presses are ignored and the cursor stays on OK.
        name.ButtonPressed(3);
        Assert.Equal(3, name.cursorPosition);
    }

    [Fact]
    public void PowerBar_StartsOnlyWhenFullDrainsRefillsAndKeepsItsFillAcrossChangeMax()
    {
        Core core = Game.Play();
        core.enemiesManager.Stop();
        core.enemiesManager.Reset();
        PowerBar bar = core.ship.cannonBar;
        // Use refuses any fill short of 1 and does not start the bar.
        bar.amount = 0.999f;
        Assert.False(bar.Use());
        Assert.False(bar.inUse);
        bar.amount = 1f;
        Assert.True(bar.Use());
        // A quarter a second down while in use, a tenth a second up after.
        Game.Frames(60);
        Assert.Equal(0.75f, bar.amount, 3);
        Assert.Equal(0.75f, bar.contentImage.fillAmount, 3);
        Assert.False(bar.Use());
        // The remaining 0.75 takes 180 frames, plus one frame for the bar to leave use.
        Game.Frames(181);
        Assert.False(bar.inUse);
        // Refilling at 0.1 a second gives 0.1 after 60 frames.
        Game.Frames(60);
        Assert.Equal(0.1f, bar.amount, 2);
        float amount = bar.amount;
        // Doubling the maximum doubles the stored amount, so the fill shown stays the same.
        bar.ChangeMax(2f);
        Assert.Equal(2f * amount, bar.amount, 5);
        Assert.Equal(amount, bar.contentImage.fillAmount, 5);
        Assert.Equal(28f, bar.contentImage.rectTransform.sizeDelta.y);
        Assert.Equal(32f, bar.barImage.rectTransform.sizeDelta.y);
        // Reset(true) fills the bar to its new maximum, and a full bar can be used again.
        bar.Reset(true);
        Assert.Equal(2f, bar.amount);
        Assert.True(bar.Use());
    }

    [Fact]
    public void Collisions_TheBeamHitsItsLaneBelowTheLimitTheShieldTakesContactAndBulletsAndBareContactDestroys()
    {
        Core core = Game.Play();
        EnemiesManager manager = core.enemiesManager;
        Ship ship = core.ship;
        manager.Stop();
        manager.Reset();
        ship.Stop();
        BulletsManager.Instance.Reset();

        // Goats have 4 HP; the beam and the shield take 0.5 a frame.
        Enemy inLane = Spawn(manager, 0, 0.3f);
        Enemy left = Spawn(manager, -1, 0.3f);
        Enemy right = Spawn(manager, 1, 0.3f);
        Enemy above = Spawn(manager, 0, 0f);
        ship.cannonBar.amount = 1f;
        ship.ActivateCannon();
        // In 30 frames the beam kills only the goat in its lane below the limit, worth 50. The
        // side lanes are untouched and the goat at 0 is still above.
        Game.Frames(30);
        Assert.Equal(new[] { left, right, above }, manager.enemies);
        Assert.Equal(50, core.score.score);
        // In 20 more frames the goat from 0 comes down into range and dies, making 100.
        Game.Frames(20);
        Assert.Equal(new[] { left, right }, manager.enemies);
        Assert.Equal(100, core.score.score);
        ship.Stop();
        manager.Reset();

        // A goat at 0.8 is in contact range, and the shield destroys it within 10 frames for
        // another 50.
        Spawn(manager, 0, 0.8f);
        ship.shieldBar.amount = 1f;
        ship.ActivateShield();
        string output = Game.Capture(() => Game.Frames(10));
        Assert.Empty(manager.enemies);
        Assert.Equal(150, core.score.score);
        Assert.Contains("sound Game_Shield_Hit\n", output);
        // A type-1 bullet that reaches the shield is absorbed, so the bullet list empties and play
        // goes on.
        BulletsManager.Instance.Spawn(ship.transform.localPosition + new Vector3(0f, 4f, 0f), 1);
        Game.Frames(1);
        Assert.Empty(BulletsManager.Instance.bullets);
        Assert.Equal(GameState.Gameplay, core.gameState);

        ship.Stop();
        // Goats have 4 HP and bullets deal 2: the bullet that kills is spent too.
        Enemy target = Spawn(manager, 0, 0.3f);
        Game.Frames(1);
        // Two bullets of 2 each kill the 4-HP goat, and both are removed from the list.
        BulletsManager.Instance.Spawn(target.transform.localPosition, 0);
        BulletsManager.Instance.Spawn(target.transform.localPosition, 0);
        Game.Frames(1);
        Assert.Empty(manager.enemies);
        Assert.Empty(BulletsManager.Instance.bullets);
        // With the shield stopped, a goat in contact range destroys the ship within two frames.
        Spawn(manager, 0, 0.8f);
        Game.Frames(2);
        Assert.Equal(GameState.GameOver, core.gameState);
        Assert.False(ship.gameObject.activeSelf);
    }

    // A goat in a lane at a point of its way down, as EnemiesManager spawns one.
    static Enemy Spawn(EnemiesManager manager, int lane, float at)
    {
        // The goat comes from the pool under enemiesPath, is placed in the lane, set at the given
        // point of its way down and appended to the manager's list.
        Enemy goat = ObjectPool.Spawn(manager.enemiesPrefabs.First(e => e is Goat).gameObject, manager.enemiesPath).GetComponent<Enemy>();
        goat.SetPosition(lane);
        goat.movingPos = at;
        manager.enemies.Add(goat);
        return goat;
    }

    [Fact]
    public void EnemiesManager_PicksByTheCurvesWeightsAtTheCurrentDifficulty()
    {
        Core core = Game.Play(3);
        EnemiesManager manager = core.enemiesManager;
        core.collisionManager.enabled = false;
        // A spawn every 0.25 s; only goats (weight 1) and worms (weight 3 from difficulty 0.5) come.
        manager.difficultyCurve = new AnimationCurve(new Keyframe(0f, 0f));
        foreach (Enemy prefab in manager.enemiesPrefabs)
        {
            prefab.spawnCurve = new AnimationCurve(new Keyframe(0f, 0f));
            // A double start of 2 is above any difficulty reached here, so every spawn is single.
            prefab.doubleSpawnStart = 2f;
        }
        manager.enemiesPrefabs.OfType<Goat>().Single().spawnCurve = new AnimationCurve(new Keyframe(0f, 1f));
        manager.enemiesPrefabs.OfType<Worm>().Single().spawnCurve = new AnimationCurve(new Keyframe(0.4f, 0f), new Keyframe(0.5f, 3f));
        manager.Reset();
        manager.Begin();
        // Five seconds give 21 enemies, all goats, because worms weigh 0 below difficulty 0.4.
        Game.Frames(300);
        Assert.Equal(21, manager.enemies.Count);
        Assert.All(manager.enemies, e => Assert.IsType<Goat>(e));
        manager.Reset();
        // At 0.5 the weights are goat 1 and worm 3, so about 75 of the 100 spawns in 25 seconds
        // are expected to be worms.
        manager.difficulty = 0.5f;
        Game.Frames(1500);
        Assert.Equal(100, manager.enemies.Count);
        Assert.InRange(manager.enemies.OfType<Worm>().Count(), 65, 85);
    }

    [Fact]
    public void Upgrade_RefusesTooLittleMoneyBuysWithExactlyThePriceAndWrapsItsCursor()
    {
        Core core = Game.Boot();
        Upgrade shop = core.upgrade;
        PowerBar shield = core.ship.shieldBar;
        PowerBar beam = core.ship.cannonBar;
        // An inactive shop ignores presses, so the cursor stays at 0.
        shop.ButtonPressed(3);
        Assert.Equal(0, shop.cursorPosition);
        shop.active = true;
        core.score.money = 749;
        // 749 is one short of the 750 price. The press plays nothing and changes neither the money
        // nor the shield.
        Assert.Equal("", Game.Capture(() => shop.ButtonPressed(2)));
        Assert.Equal(749, core.score.money);
        Assert.Equal(1f, shield.maxAmount);
        // Button 0 moves up and wraps from item 0 to the last item, 2, and the cursor takes that
        // item's position.
        shop.ButtonPressed(0);
        Assert.Equal(2, shop.cursorPosition);
        Assert.Equal(shop.items[2].localPosition, shop.cursor.transform.localPosition);
        shop.ButtonPressed(0);
        // Exactly 750 buys the beam item at cursor 1. Money goes to 0, the beam's maximum goes to
        // 2, and the shield is unchanged.
        core.score.money = 750;
        Assert.Equal("sound GameUI_Select\n", Game.Capture(() => shop.ButtonPressed(2)));
        Assert.Equal(0, core.score.money);
        Assert.Equal(2f, beam.maxAmount);
        Assert.Equal(1f, shield.maxAmount);
        // With no money left a second press buys nothing.
        shop.ButtonPressed(2);
        Assert.Equal(2f, beam.maxAmount);
        // Two steps down from 1 wrap past the last item to 0.
        shop.ButtonPressed(3);
        shop.ButtonPressed(3);
        Assert.Equal(0, shop.cursorPosition);
    }

    [Fact]
    public void ObjectPool_ReusesADespawnedCopyThroughOnSpawnAndSkipsDestroyedOnes()
    {
        EnemiesManager manager = Game.Boot().enemiesManager;
        GameObject prefab = manager.enemiesPrefabs.OfType<Goat>().Single().gameObject;
        GameObject first = ObjectPool.Spawn(prefab, manager.enemiesPath);
        Enemy goat = first.GetComponent<Enemy>();
        Assert.NotSame(prefab, first);
        Assert.True(first.activeInHierarchy);
        // This hit leaves the goat with 1 HP, and the fields below are set so the next spawn's
        // reset can be seen.
        goat.GotHit(3f);
        goat.movingPos = 0.7f;
        goat.deleteMe = true;
        // Despawn deactivates the copy and takes it off its parent.
        ObjectPool.Despawn(first);
        Assert.False(first.activeSelf);
        Assert.Null(first.transform.parent);
        Assert.Equal(0, manager.enemiesPath.childCount);

        // The next Spawn of the same prefab reuses that copy under the new parent. It resets the
        // way-down point and the delete flag, and restores HP, so a 3 hit no longer kills.
        Assert.Same(first, ObjectPool.Spawn(prefab, manager.bonusesPath));
        Assert.True(first.activeInHierarchy);
        Assert.Same(manager.bonusesPath, first.transform.parent);
        Assert.Equal(0f, goat.movingPos);
        Assert.False(goat.deleteMe);
        Assert.False(goat.GotHit(3f));

        ObjectPool.Despawn(first);
        Object.Destroy(first);
        // A despawned copy that has since been destroyed is skipped and a new one is made.
        GameObject second = ObjectPool.Spawn(prefab, manager.enemiesPath);
        Assert.NotSame(first, second);
        Assert.True(second.activeInHierarchy);
        // A half-second delay keeps the copy active through frame 29 and has it off by frame 31.
        ObjectPool.Despawn(second, 0.5f);
        Game.Frames(29);
        Assert.True(second.activeSelf);
        Game.Frames(2);
        Assert.False(second.activeSelf);

        // With pooling off, Despawn destroys the copy instead of keeping it.
        Global.pool = false;
        try
        {
            GameObject copy = ObjectPool.Spawn(prefab, manager.enemiesPath);
            Assert.NotSame(second, copy);
            ObjectPool.Despawn(copy);
            Assert.True(copy == null);
        }
        finally
        {
            Global.pool = true;
        }
    }

    [Fact]
    public void EventManager_CallsEachListenerOfANameUntilItStopsListening()
    {
        Game.Boot();
        EventManager events = EventManager.Instance;
        int first = 0, second = 0;
        UnityAction one = () => first++;
        UnityAction two = () => second++;
        events.StartListening("Test", one);
        events.StartListening("Test", two);
        // Both listeners run on the first trigger and only two runs on the second, giving counts
        // of 1 and 2.
        events.TriggerEvent("Test");
        events.StopListening("Test", one);
        events.TriggerEvent("Test");
        // Triggering or stopping a name nobody listens to changes nothing and does not throw.
        events.TriggerEvent("Nobody");
        events.StopListening("Nobody", one);
        Assert.Equal(1, first);
        Assert.Equal(2, second);
    }

    [Fact]
    public void AudioManager_LogsUnknownNamesAndCrossfadesLinearlyToTheNewTrack()
    {
        Game.Build();
        PlayerPrefs.SetFloat("MusicVolume", 0.8f);
        Game.Frames(1);
        AudioManager audio = AudioManager.Instance;
        string output = Game.Capture(() =>
        {
            // An unknown sound name only logs an error line, for each of the three play methods.
            audio.PlaySound("Nope");
            audio.PlayReadSound("Nope");
            audio.PlaySoundLowMusic("Nope");
        });
        Assert.Equal("error No sound: Nope\nerror No sound: Nope\nerror No sound: Nope\n", output);
        // An unknown music name throws a KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => audio.PlayMusic("Nope"));

        audio.PlayMusic("Leaderboard");
        AudioClip next = new AudioClip("Next");
        // The new clip starts on the transition source at volume 0.
        audio.Crossfade(next, 1f);
        Assert.Same(next, audio.musicTransitionSource.clip);
        Assert.True(audio.musicTransitionSource.isPlaying);
        Assert.Equal(0f, audio.musicTransitionSource.volume);
        // Halfway through the one-second fade, the old track is at half of the 0.8 music volume,
        // 0.4, and the new one is at 0.5.
        Game.Frames(30);
        Assert.Equal(0.4f, audio.musicAudioSource.volume, 3);
        Assert.Equal(0.5f, audio.musicTransitionSource.volume, 3);
        // When the fade ends, the new clip moves to the main source at volume 1, and the
        // transition source is stopped and silent.
        Game.Frames(32);
        Assert.Same(next, audio.musicAudioSource.clip);
        Assert.True(audio.musicAudioSource.isPlaying);
        Assert.Equal(1f, audio.musicAudioSource.volume);
        Assert.False(audio.musicTransitionSource.isPlaying);
        Assert.Equal(0f, audio.musicTransitionSource.volume);
    }

    [Fact]
    public void ToolsFade_EasesFromStartToEndWithItsCurveAndClampsX()
    {
        // Halfway along, the out curve gives 0.25 of the range and the in curve gives 0.75.
        Assert.Equal(0.25f, Tools.Fade(0.5f, 0f, 1f, Tools.FadeType.FADEOUT), 5);
        Assert.Equal(0.75f, Tools.Fade(0.5f, 0f, 1f, Tools.FadeType.FADEIN), 5);
        Assert.Equal(15f, Tools.Fade(0.5f, 10f, 20f, Tools.FadeType.FADEBOTH), 4);
        Assert.Equal(10.5199f, Tools.Fade(0.25f, 10f, 20f, Tools.FadeType.FADEBOTH2), 4);
        // x is clamped to 0–1, so 2 gives the end value and -1 gives the start value.
        Assert.Equal(20f, Tools.Fade(2f, 10f, 20f, Tools.FadeType.FADEIN), 5);
        Assert.Equal(10f, Tools.Fade(-1f, 10f, 20f, Tools.FadeType.FADEOUT), 5);
        // STEPS moves in whole steps: 0.99 of 7 gives 6 and only x = 1 reaches 7.
        Assert.Equal(6f, Tools.Fade(0.99f, 0f, 7f, Tools.FadeType.STEPS), 5);
        Assert.Equal(7f, Tools.Fade(1f, 0f, 7f, Tools.FadeType.STEPS), 5);
        // The jump curves overshoot past the ends of the range, to -0.2604 and 1.2604.
        Assert.Equal(-0.2604f, Tools.Fade(0.3125f, 0f, 1f, Tools.FadeType.JUMPOUT), 4);
        Assert.Equal(1.2604f, Tools.Fade(0.6875f, 0f, 1f, Tools.FadeType.JUMPIN), 4);
        Assert.Equal(1f, Tools.Fade(1f, 0f, 1f, Tools.FadeType.BALL), 4);
        Assert.Equal(0.5f, Tools.Fade(0.5f, 0f, 1f, Tools.FadeType.INCENTER), 5);
        Assert.Equal(new[] { 0f, 1f, 1f, 1f, 0f, 1f }, new[] { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f }.Select(x => Tools.Fade(x, 0f, 1f, Tools.FadeType.LAMP)));
        // Vectors are eased one component at a time: a quarter of each range gives 1 for 0–4 and
        // 12.5 for 10–20.
        Assert.Equal(new Vector2(1f, 12.5f), Tools.Fade(0.5f, new Vector2(0f, 10f), new Vector2(4f, 20f), Tools.FadeType.FADEOUT));
    }
}
