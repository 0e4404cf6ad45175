/*
 * Public methods that each forward to a singleton (Core, AudioManager, UVDistort,
 * ScreenLightColor), to EventManager, to Vibration or to this object's particle systems, so that
 * animation events with one string or int argument can drive game flow and effects.
 */
using UnityEngine;
using System;

public class AnimationEvents : MonoBehaviour
{
    public ParticleSystem[] PS;
    public int burstPower = 8;
    public float offset = 1.0f;

    public void ChangeGameState(string state)
    {
        // The string must match a GameState member name exactly, including case, or Enum.Parse
        // throws.
        Singleton<Core>.Instance.gameState = (GameState)Enum.Parse(typeof(GameState), state);
    }

    public void PlayMusic(string name)
    {
        Singleton<AudioManager>.Instance.PlayMusic(name);
    }

    public void IntroIsDone()
    {
        Singleton<Core>.Instance.GameStart();
    }

    public void UpgradeIsReady()
    {
        Singleton<Core>.Instance.UpgradeIsReady();
    }

    public void UpgradeIsDone()
    {
        Singleton<Core>.Instance.UpgradeIsDone();
    }

    public void GameOverIsDone()
    {
        Singleton<Core>.Instance.GameOverIsDone();
    }

    public void EnterNameIsDone()
    {
        Singleton<Core>.Instance.EnterNameIsDone();
    }

    public void LeaderboardIsDone()
    {
        Singleton<Core>.Instance.LeaderboardIsDone();
    }

    public void PlaySound(string name)
    {
        Singleton<AudioManager>.Instance.PlaySound(name);
    }

    public void Vibrate(int duration)
    {
        Vibration.Vibrate(duration);
    }

    public void UVDist()
    {
        Singleton<UVDistort>.Instance.Add(new Vector2(0, -6 * 8), 8 * 8, 0.5f, 2.0f);
    }

    public void Burst(int number)
    {
        // number indexes PS, so it must lie between 0 and PS.Length - 1, or the call throws.
        PS[number].Emit(burstPower);
    }

    void Update()
    {
        // This runs every frame, so with several instances the last one to update sets the shared
        // static value.
        FollowWithDelay.offsetGlobal = offset;
    }

    public void BoostLight()
    {
        Singleton<ScreenLightColor>.Instance.Boost();
    }
    public void FireEvent(string eventName)
    {
        EventManager.Instance.TriggerEvent(eventName);
    }
}
