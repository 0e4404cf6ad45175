/*
 * Runs the game state machine and the four arcade buttons. In Gameplay it advances distance each
 * frame and calls enemiesManager.Stop when distance crosses upgradeDistance. Once no enemies,
 * enemy bullets or explosions remain, it switches to Upgrade. Rewired input becomes edge-triggered
 * button indices 0 to 3, which ButtonPressed routes to the ship or to the current screen, while
 * blend shapes animate each press on the arcade model. Screen changes go through screenAnimator,
 * and the IsDone methods move the flow on from Upgrade, GameOver, EnterName and Leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using UnityEngine.Rendering;

public class Core : Singleton<Core>
{
    public GameState gameState;

    public Score score;

    public Animator screenAnimator;

    public TitleScreen titleScreen;

    public Upgrade upgrade;
    /// <summary>
    /// At 0.1 per frame and gameSpeed 1, the default 200 is reached after 2000 frames.
    /// </summary>
    public float upgradeDistance = 200f;

    public EnterName enterName;
    public Leaderboard leaderboard;

    public EnemiesManager enemiesManager;

    public Ship ship;
    public CollisionManager collisionManager;

    public Pause pause;
    public SkipIntro skipIntro;

    public float distance = 0f;

    [Header("ButtonsOnModel")]
    public SkinnedMeshRenderer mesh;
    /// <summary>
    /// One value per button: it is set to 1 on a press, decays to 0, and drives the blend shape
    /// with the same index.
    /// </summary>
    public float[] buttonsProgress;
    /// <summary>
    /// Becomes true only while the button's input is released, so holding the input counts as a
    /// single press.
    /// </summary>
    public bool[] buttonReady;

    private bool allowAgain = false;

    #region Private
    float oldAxis;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        screenAnimator.Play("ArcadeIn");
        buttonsProgress = new float[4];
        buttonReady = new bool[4];
    }

    // Update is called once per frame
    void Update()
    {
        if (gameState == GameState.Gameplay)
        {
            float previousDistance = distance;
            distance += 0.1f * Global.gameSpeed;

            // Comparing with previousDistance makes Stop run only on the frame the threshold is
            // crossed.
            if (distance >= upgradeDistance && previousDistance < upgradeDistance)
            {
                enemiesManager.Stop();
            }

            // Counting explosionsPath children also waits for explosions and coins to finish
            // before the upgrade starts.
            if (distance > upgradeDistance && enemiesManager.enemies.Count == 0 && BulletsManager.Instance.ThereIsEnemeBullet() == false && collisionManager.explosionsPath.childCount == 0)
            {
                gameState = GameState.Upgrade;

                // Stops the ship, clears effects, starts the upgrade screen half a second later,
                // and zeroes distance so the next stage counts from the start.
                ship.gridPosition = 0;
                ship.Stop();
                collisionManager.Reset();                
                StartCoroutine(AnimationWithDelay("UpgradeIn", 0.5f));
                upgrade.Reset();
                distance = 0;
            }
        }

        // An axis value beyond ±0.5 counts as a press.
        float buffer = 0.5f;

        // Index 0 is left and 3 is right; 1 is down or Shield, and 2 is up or Beam.
        if (ReInput.players.GetPlayer(0).GetAxis("Horizontal") < -buffer)
        {
            if (buttonReady[0])
            {
                buttonReady[0] = false;
                ButtonPressed(0);
            }
        }
        else
        {
            buttonReady[0] = true;
        }
        if (ReInput.players.GetPlayer(0).GetAxis("Horizontal") > buffer)
        {
            if (buttonReady[3])
            {
                buttonReady[3] = false;
                ButtonPressed(3);
            }
        }
        else
        {
            buttonReady[3] = true;
        }

        if (ReInput.players.GetPlayer(0).GetAxis("Vertical") < -buffer || ReInput.players.GetPlayer(0).GetButton("Shield"))
        {
            if (buttonReady[1])
            {
                buttonReady[1] = false;
                ButtonPressed(1);
            }
        }
        else
        {
            buttonReady[1] = true;
        }
        if (ReInput.players.GetPlayer(0).GetAxis("Vertical") > buffer || ReInput.players.GetPlayer(0).GetButton("Beam"))
        {
            if (buttonReady[2])
            {
                buttonReady[2] = false;
                ButtonPressed(2);
            }
        }
        else
        {
            buttonReady[2] = true;
        }

        for (int i = 0; i < buttonsProgress.Length; i++)
        {
            // Decays by 0.05 per frame at gameSpeed 1, so a press fades out over 20 frames as a
            // weight going from 100 to 0.
            buttonsProgress[i] = Mathf.Clamp(buttonsProgress[i] - 0.05f * Global.gameSpeed, 0f, 1f);
            mesh.SetBlendShapeWeight(i, buttonsProgress[i] * 100f);
        }
    }

    /// <summary>
    /// Re-enables the animator that GameStart and UpgradeIsDone turn off during play.
    /// </summary>
    IEnumerator AnimationWithDelay(string animation, float delay)
    {
        yield return new WaitForSeconds(delay);
        screenAnimator.enabled = true;
        screenAnimator.Play(animation);
    }

    public void GameStart()
    {
        gameState = GameState.Gameplay;
        screenAnimator.enabled = false;
        enemiesManager.Begin();
        ship.Begin();
    }

    public void UpgradeIsReady()
    {
        upgrade.active = true;
    }

    public void UpgradeIsDone()
    {
        screenAnimator.enabled = false;
        gameState = GameState.Gameplay;
        enemiesManager.Begin();
        ship.Begin();
    }

    public void GameOverIsDone()
    {
        // A high score leads to name entry; otherwise the game goes straight to the leaderboard.
        // Both paths start the leaderboard music.
        bool highscore = score.CheckIfHighscore();
        AudioManager.Instance.PlayMusic("Leaderboard");
        if (highscore)
        {
            AudioManager.Instance.PlaySound("GameUI_Select");
            gameState = GameState.EnterName;
            screenAnimator.Play("EnterNameIn");
            enterName.active = true;
            enterName.SetScore(score.score);
            enterName.Reset();
        }
        else
        {
            leaderboard.active = true;
            leaderboard.SetScores(score);
            gameState = GameState.Leaderboard;
            screenAnimator.Play("LeaderboardIn");
        }
    }

    public void EnterNameIsDone()
    {
        gameState = GameState.Leaderboard;
        // The saved name is the three character texts joined in order.
        score.SaveHighscore(enterName.charTexts[0].text + enterName.charTexts[1].text + enterName.charTexts[2].text);
        leaderboard.active = true;
        leaderboard.SetScores(score);
        screenAnimator.Play("LeaderboardIn");
    }

    public void LeaderboardIsDone()
    {
        Restart();
    }

    /// <summary>
    /// Does the same return to play as UpgradeIsDone, after delay seconds.
    /// </summary>
    IEnumerator BackToGameplay(float delay)
    {
        yield return new WaitForSeconds(delay);
        screenAnimator.enabled = false;
        gameState = GameState.Gameplay;
        enemiesManager.Begin();
        ship.Begin();
    }

    public void GameOver()
    {
        gameState = GameState.GameOver;
        ship.gameObject.SetActive(false);
        // Presses are ignored for the first second of game over; CoroutineTimer sets allowAgain
        // after 1 s.
        allowAgain = false;
        StartCoroutine(CoroutineTimer.Start(1f, delegate () { allowAgain = true; }));
        screenAnimator.enabled = true;
        screenAnimator.Play("GameOver");
    }

    public void Reset()
    {
        distance = 0;
        enemiesManager.Reset();
        ship.Reset();
        score.Reset();
        BulletsManager.Instance.Reset();       

        foreach (Transform child in collisionManager.explosionsPath)
        {
            ObjectPool.Despawn(child.gameObject);
        }
    }

    public void ButtonPressed(int button)
    {
        // While the pause object is active, no press reaches any screen or plays the click sound.
        if (pause.gameObject.activeSelf)
            return;

        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
        if (gameState == GameState.Gameplay)
        {
            switch (button)
            {
                case 0:
                    ship.buttonDown(-1);
                    break;
                case 1:
                    ship.ActivateShield();
                    break;
                case 2:
                    ship.ActivateCannon();
                    break;
                case 3:
                    ship.buttonDown(1);
                    break;
            }
        }
        else if (gameState == GameState.GameOver)
        {
            if (allowAgain)
            {
                // Jumps the GameOver animation to 99% of its length. Clearing allowAgain lets this
                // skip happen only once.
                screenAnimator.Play("GameOver", 0, 0.99f);
                allowAgain = false;
            }
        }
        else if (gameState == GameState.Upgrade)
        {
            upgrade.ButtonPressed(button);
        }
        else if (gameState == GameState.EnterName)
        {
            enterName.ButtonPressed(button);
        }
        else if (gameState == GameState.Leaderboard)
        {
            leaderboard.ButtonPressed(button);
        }
        else if (gameState == GameState.Logo)
        {
            titleScreen.ButtonPressed(button);
        }
        else if (gameState == GameState.Story)
        {
            this.gameState = GameState.Intro;
            screenAnimator.Play("Intro");
        }
        else if (gameState == GameState.Intro)
        {
            // When skipIntro.fade is above 0, a press jumps the Intro animation near its end, once
            // per skiped flag; otherwise skipIntro.Press is called.
            if (skipIntro.fade > 0f)
            {
                if (skipIntro.skiped == false)
                {
                    skipIntro.skiped = true;
                    screenAnimator.Play("Intro", 0, 0.99f);
                }
            }
            else
            {
                skipIntro.Press();
            }
        }

        // Checked after dispatch, so a press that moves Story to Intro plays no click and does not
        // light the button.
        if (gameState != GameState.Intro && gameState != GameState.Logo)
        {
            AudioManager.Instance.PlayReadSound(new string[] { "Arcade_Button_0", "Arcade_Button_1", "Arcade_Button_2", "Arcade_Button_3" });
            // button must be 0 to 3, since buttonsProgress has four entries.
            buttonsProgress[button] = 1f;
        }
    }

    public void Restart()
    {
        gameState = GameState.Intro;
        screenAnimator.Play("Intro");
        Reset();
        collisionManager.Reset();
    }
}
