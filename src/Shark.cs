using UnityEngine;

// Token: 0x02000190 RID: 400
public class Shark : Enemy
{
	// Token: 0x06000965 RID: 2405 RVA: 0x00032D0D File Offset: 0x00030F0D
	public override void Update()
	{
		base.Update();
		// The pissed flag makes this a one-time change: speed is multiplied once, and the sound
		// plays once.
		if (this.HP <= this.pissedHP && !this.pissed)
		{
			this.pissed = true;
			this.speed *= this.pissedFactor;
			Singleton<AudioManager>.Instance.PlaySound("Game_Shark_Charge");
			this.sharkPissed.gameObject.SetActive(true);
		}
		// pissedAnimation grows by 0.01 per frame only after the shark turns pissed, so the flash
		// takes 0.1 units, about ten frames at gameSpeed 1, to reach full scale 2 and zero alpha.
		float animation = Mathf.Clamp(this.pissedAnimation * 10f, 0f, 1f);
		this.sharkPissed.transform.localScale = Vector3.one * (animation + 1f);
		this.sharkPissed.color = new Color(1f, 0f, 0f, (1f - animation) * 0.5f);
	}

	// Token: 0x06000966 RID: 2406 RVA: 0x00032D20 File Offset: 0x00030F20
	public override void FrameChange(float old)
	{
		old = this.pissedAnimation;
		if (this.pissed)
		{
			this.pissedAnimation += 0.01f * Global.gameSpeed;
		}
		// Frames play once, each when pissedAnimation crosses its time; the length check stops the
		// index at the end instead of wrapping.
		if ((int)this.currenFrame < this.frames.Length && old < this.frames[(int)this.currenFrame].time && this.pissedAnimation >= this.frames[(int)this.currenFrame].time)
		{
			base.spriteRenderer.sprite = this.frames[(int)this.currenFrame].sprite;
			this.currenFrame += 1f;
		}
	}

	// Token: 0x04000CE0 RID: 3296
	[Header("Shark")]
	public bool pissed;

	// Token: 0x04000CE1 RID: 3297
	public float pissedAnimation;

	// Token: 0x04000CE2 RID: 3298
	public int pissedHP = 5;

	// Token: 0x04000CE3 RID: 3299
	public float pissedFactor = 4f;

	// Token: 0x04000CE4 RID: 3300
	public SpriteRenderer sharkPissed;
}
