using UnityEngine;

// Token: 0x02000217 RID: 535
public class Leaderboard : MonoBehaviour
{
	// Token: 0x0600126A RID: 4714 RVA: 0x0005B560 File Offset: 0x00059760
	public void SetScores(Score score)
	{
		// Assumes no more lines than highscores entries, which holds five.
		for (int i = 0; i < this.highscoreLines.Length; i++)
		{
			this.highscoreLines[i].SetScore(score.highscores[i].name, score.highscores[i].score);
		}
	}

	// Token: 0x0600126B RID: 4715 RVA: 0x0005B5B3 File Offset: 0x000597B3
	public void ButtonPressed(int button)
	{
		// Any button closes the board once; active is cleared so more presses do nothing.
		if (this.active)
		{
			this.active = false;
			Singleton<AudioManager>.Instance.PlaySound("GameUI_Select");
			Singleton<Core>.Instance.screenAnimator.Play("LeaderboardOut");
		}
	}

	// Token: 0x04000F2D RID: 3885
	public bool active;

	// Token: 0x04000F2E RID: 3886
	public HighscoreLine[] highscoreLines;
}
