/*
 * Declares the game-state and sound-source enumerations used by other components.
 */
using UnityEngine;
using Rewired;
using Rewired.Integration.UnityUI;

/// <summary>
/// Order matters: ScreenButton picks its title by this enum's numeric value.
/// </summary>
public enum GameState
{
    ArcadeIn,
    Logo,
    Story,
    Intro,
    Gameplay,
    Upgrade,
    GameOver,
    EnterName,
    Leaderboard
}

public enum SoundSource
{
    World,
    Voice,
    Gameplay
}
