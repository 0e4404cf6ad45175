using UnityEngine;
using UnityEngine.UI;

// Token: 0x0200021F RID: 543
public class EnterName : MonoBehaviour
{
	// Token: 0x0600129A RID: 4762 RVA: 0x0005C0A3 File Offset: 0x0005A2A3
	private void Start()
	{
		this.Reset();
	}

	// Token: 0x0600129B RID: 4763 RVA: 0x0005C0AC File Offset: 0x0005A2AC
	private void Update()
	{
	}

	// Token: 0x0600129C RID: 4764 RVA: 0x0005C0AE File Offset: 0x0005A2AE
	public void SetScore(int score)
	{
		this.scoreText.text = string.Format("{0:D6}", score);
	}

	// Token: 0x0600129D RID: 4765 RVA: 0x0005C0CC File Offset: 0x0005A2CC
	public void ButtonPressed(int button)
	{
		// Input is ignored once the name is confirmed, so extra presses cannot replay the exit
		// animation.
		if (this.active)
		{
			switch (button)
			{
			// Cursor positions 0 to 2 are the letters and 3 is the confirm button; left and right
			// wrap around all four.
			case 0:
				Singleton<AudioManager>.Instance.PlaySound("GameUI_Move");
				if (this.cursorPosition > 0)
				{
					this.cursorPosition--;
				}
				else
				{
					this.cursorPosition = 3;
				}
				break;
			case 1:
				if (this.cursorPosition != 3)
				{
					Singleton<AudioManager>.Instance.PlaySound("GameUI_Move");
					// Letter indexes wrap both ways across the 26 letters of alphabet: below 0
					// goes to Z, past the end goes to A.
					this.chars[this.cursorPosition]--;
					if (this.chars[this.cursorPosition] < 0)
					{
						this.chars[this.cursorPosition] = this.alphabet.Length - 1;
					}
				}
				break;
			case 2:
				if (this.cursorPosition != 3)
				{
					Singleton<AudioManager>.Instance.PlaySound("GameUI_Move");
					this.chars[this.cursorPosition]++;
					if (this.chars[this.cursorPosition] >= this.alphabet.Length)
					{
						this.chars[this.cursorPosition] = 0;
					}
				}
				else
				{
					// Pressing up on the confirm position finishes the entry.
					Singleton<AudioManager>.Instance.PlaySound("GameUI_Select");
					this.active = false;
					Singleton<Core>.Instance.screenAnimator.Play("EnterNameOut");
				}
				break;
			case 3:
				Singleton<AudioManager>.Instance.PlaySound("GameUI_Move");
				if (this.cursorPosition < 3)
				{
					this.cursorPosition++;
				}
				else
				{
					this.cursorPosition = 0;
				}
				break;
			}
			this.UpgradeValues();
		}
	}

	// Token: 0x0600129E RID: 4766 RVA: 0x0005C27C File Offset: 0x0005A47C
	public void UpgradeValues()
	{
		for (int i = 0; i < this.chars.Length; i++)
		{
			// chars must hold a valid index for each of charTexts, so Reset must run before any
			// refresh.
			this.charTexts[i].text = this.alphabet[this.chars[i]].ToString();
		}
		if (this.cursorPosition != 3)
		{
			// Letters sit 24 units apart around the centre: position 0 gives x -24, 1 gives 0, 2
			// gives 24. The wide cursor below marks the confirm button.
			this.cursor.transform.localPosition = new Vector3((this.cursorPosition - 1) * 24, 0f, 0f);
			this.cursor.size = new Vector2(16f, 16f);
		}
		else
		{
			this.cursor.transform.localPosition = new Vector3(0f, -24f, 0f);
			this.cursor.size = new Vector2(64f, 16f);
		}
	}

	// Token: 0x0600129F RID: 4767 RVA: 0x0005C359 File Offset: 0x0005A559
	public void Reset()
	{
		// A new array leaves all three letters at index 0, the letter A.
		this.chars = new int[3];
		this.cursorPosition = 0;
		this.UpgradeValues();
	}

	// Token: 0x04000F5A RID: 3930
	public Text[] charTexts;

	// Token: 0x04000F5B RID: 3931
	public Cursor cursor;

	// Token: 0x04000F5C RID: 3932
	public Text scoreText;

	// Token: 0x04000F5D RID: 3933
	private string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

	// Token: 0x04000F5E RID: 3934
	private int[] chars;

	// Token: 0x04000F5F RID: 3935
	public int cursorPosition;

	// Token: 0x04000F60 RID: 3936
	public bool active;
}
