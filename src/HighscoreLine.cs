using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the leaderboard.
/// </summary>
public class HighscoreLine : MonoBehaviour
{
    public Text nameText;
    public Text scoreText;

    public void SetScore(string name, int score)
    {
        nameText.text = name;
        scoreText.text = string.Format("{0:D6}", score);
    }
}
