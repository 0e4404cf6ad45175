using UnityEngine;

// Token: 0x0200018F RID: 399
public class Goat : Enemy
{
	// Token: 0x06000963 RID: 2403 RVA: 0x00032CB0 File Offset: 0x00030EB0
	public override void FrameChange(float old)
	{
		// Sprite is picked before advancing, so the index stays below frames.Length and the wrap
		// check below keeps it in range.
		base.spriteRenderer.sprite = this.frames[(int)this.currenFrame].sprite;
		this.currenFrame += this.cycleSpeed * Global.gameSpeed;
		if (this.currenFrame >= this.frames.Length)
		{
			this.currenFrame = 0f;
		}
	}

	// Token: 0x04000CDF RID: 3295
	[Header("Goat")]
	public float cycleSpeed = 0.1f;
}
