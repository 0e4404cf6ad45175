using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000226 RID: 550
public class Score : MonoBehaviour
{
	// Token: 0x060012BD RID: 4797 RVA: 0x0005D4E0 File Offset: 0x0005B6E0
	private void Start()
	{
		this.LoadScore();
	}

	// Token: 0x060012BE RID: 4798 RVA: 0x0005D4E8 File Offset: 0x0005B6E8
	private void Update()
	{
		// The display only updates while the rounded shown values differ from the real ones,
		// leaving the labels alone at rest.
		if (Mathf.RoundToInt(this.currentScore) != Mathf.RoundToInt(this.score) || Mathf.RoundToInt(this.currentMoney) != Mathf.RoundToInt(this.money))
		{
			// Half of a frame-rate independent factor, so the counters ease toward the targets at
			// a similar pace whatever the frame time.
			this.currentScore = Mathf.Lerp(this.currentScore, this.score, 0.5f * (1f - Mathf.Exp(-20f * Time.deltaTime)));
			this.currentMoney = Mathf.Lerp(this.currentMoney, this.money, 0.5f * (1f - Mathf.Exp(-20f * Time.deltaTime)));
			this.scoreText.text = string.Format("{0:D6}", Mathf.RoundToInt(this.currentScore));
			this.scoreGOText.text = string.Format("{0:D6}", Mathf.RoundToInt(this.currentScore));
			this.moneyText.text = string.Format("{0:D6}", Mathf.RoundToInt(this.currentMoney));
		}
		this.textSize = Mathf.Clamp(this.textSize - 0.025f * Global.gameSpeed, 1f, 2f);
		this.moneyText.transform.localScale = Vector3.one * this.textSize;
	}

	// Token: 0x060012BF RID: 4799 RVA: 0x0005D636 File Offset: 0x0005B836
	public void AddScore(int scoreToAdd)
	{
		this.score += scoreToAdd;
		this.money += scoreToAdd;
		this.textSize = 1.5f;
	}

	// Token: 0x060012C0 RID: 4800 RVA: 0x0005D657 File Offset: 0x0005B857
	public void Reset()
	{
		this.score = 0;
		this.money = 0;
		this.textSize = 1f;
	}

	// Token: 0x060012C1 RID: 4801 RVA: 0x0005D674 File Offset: 0x0005B874
	public void LoadScore()
	{
		// Defaults fill the table first, so a missing save still shows five entries.
		this.highscores = new Highscore[]
		{
			new Highscore("MAX", 20000),
			new Highscore("ALX", 15000),
			new Highscore("BRO", 10000),
			new Highscore("RIC", 8000),
			new Highscore("SJW", 5000)
		};
		for (int i = 0; i < this.highscores.Length; i++)
		{
			string savedName = EncryptedPlayerPrefs.GetString("Highscore_Name_" + i, "none");
			// Stops at the first empty slot; later slots keep their defaults, because saves always
			// write all five.
			if (savedName == "none")
			{
				return;
			}
			int savedScore = EncryptedPlayerPrefs.GetInt("Highscore_Score_" + i, 0);
			this.highscores[i] = new Highscore(savedName, savedScore);
		}
	}

	// Token: 0x060012C2 RID: 4802 RVA: 0x0005D72C File Offset: 0x0005B92C
	public void SaveScore()
	{
		for (int i = 0; i < this.highscores.Length; i++)
		{
			EncryptedPlayerPrefs.SetString("Highscore_Name_" + i, this.highscores[i].name);
			EncryptedPlayerPrefs.SetInt("Highscore_Score_" + i, this.highscores[i].score);
		}
	}

	// Token: 0x060012C3 RID: 4803 RVA: 0x0005D7A0 File Offset: 0x0005B9A0
	public bool CheckIfHighscore()
	{
		for (int i = 0; i < this.highscores.Length; i++)
		{
			// The table is kept sorted high to low, so any slot beaten means a place in it. A tie
			// counts as a new entry.
			if (this.score >= this.highscores[i].score)
			{
				return true;
			}
		}
		return false;
	}

	// Token: 0x060012C4 RID: 4804 RVA: 0x0005D7E0 File Offset: 0x0005B9E0
	public void SaveHighscore(string name)
	{
		for (int i = 0; i < this.highscores.Length; i++)
		{
			// First slot beaten is the new place; MoveArray pushes the rest down and drops the
			// last.
			if (this.score >= this.highscores[i].score)
			{
				this.MoveArray(i);
				this.highscores[i] = new Highscore(name, this.score);
				this.SaveScore();
				return;
			}
		}
	}

	// Token: 0x060012C5 RID: 4805 RVA: 0x0005D838 File Offset: 0x0005BA38
	public string GetLeaderboardText()
	{
		string text = string.Empty;
		for (int i = 0; i < this.highscores.Length; i++)
		{
			text += string.Format("{0} {1:D6}", this.highscores[i].name, this.highscores[i].score);
			if (i < this.highscores.Length - 1)
			{
				text += "\n";
			}
		}
		return text;
	}

	// Token: 0x060012C6 RID: 4806 RVA: 0x0005D8B0 File Offset: 0x0005BAB0
	private void MoveArray(int position)
	{
		// Walks back from the end so each entry is copied before it is overwritten.
		for (int i = this.highscores.Length - 1; i > position; i--)
		{
			this.highscores[i] = this.highscores[i - 1];
		}
	}

	// Token: 0x04000F9A RID: 3994
	public Text scoreText;

	// Token: 0x04000F9B RID: 3995
	public Text scoreGOText;

	// Token: 0x04000F9C RID: 3996
	public Text moneyText;

	// Token: 0x04000F9D RID: 3997
	public int score;

	// Token: 0x04000F9E RID: 3998
	public int money;

	// Token: 0x04000F9F RID: 3999
	public float currentScore;

	// Token: 0x04000FA0 RID: 4000
	public float currentMoney;

	// Token: 0x04000FA1 RID: 4001
	public Highscore[] highscores;

	// Token: 0x04000FA2 RID: 4002
	public float textSize = 1f;
}
