using UnityEngine;

// Token: 0x02000193 RID: 403
public class Worm : Enemy
{
	// Token: 0x06000975 RID: 2421 RVA: 0x00032F94 File Offset: 0x00031194
	public override void SetPosition(int spawnPosition)
	{
		base.SetPosition(spawnPosition);
		this.offset = spawnPosition;
		this.direction = 1;
	}

	// Token: 0x06000976 RID: 2422 RVA: 0x00032FAC File Offset: 0x000311AC
	public override void Moving()
	{
		base.Moving();
		Vector3 localPosition = base.transform.localPosition;
		// offset shifts the sine phase by spawnPosition times pi/8, so worms spawned in different
		// slots stay out of step. Amplitude is 36, one lane width, and direction can flip the
		// side.
		localPosition.x = Mathf.Round(Mathf.Sin((this.movingPos + this.offset * Mathf.PI / 8f) * 4f) * 36f * this.direction);
		base.transform.localPosition = localPosition;
	}

	// Token: 0x06000977 RID: 2423 RVA: 0x0003301F File Offset: 0x0003121F
	public override void FrameChange(float old)
	{
		base.spriteRenderer.sprite = this.frames[(int)this.currenFrame].sprite;
		this.currenFrame += this.cycleSpeed * Global.gameSpeed;
		if (this.currenFrame >= this.frames.Length)
		{
			this.currenFrame = 0f;
		}
	}

	// Token: 0x04000CE8 RID: 3304
	public int offset;

	// Token: 0x04000CEA RID: 3306
	public int direction = 1;

	// Token: 0x04000CEB RID: 3307
	public float cycleSpeed = 0.1f;
}
