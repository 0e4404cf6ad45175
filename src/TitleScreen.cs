using UnityEngine;

/// <summary>
/// The title shown in the Logo state; any button starts the round with the story.
/// </summary>
public class TitleScreen : MonoBehaviour
{
    public void ButtonPressed(int button)
    {
        Core.Instance.gameState = GameState.Story;
        Core.Instance.screenAnimator.Play("Story");
    }
}
