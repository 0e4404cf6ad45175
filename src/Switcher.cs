using System;
using System.Collections;
using UnityEngine;

// Token: 0x02000191 RID: 401
public class Switcher : Enemy
{
	// Token: 0x0600096B RID: 2411 RVA: 0x00032DCF File Offset: 0x00030FCF
	public override void SetPosition(int spawnPosition)
	{
		base.SetPosition(spawnPosition);
		this.gridPosition = spawnPosition;
		// The coroutine starts from SetPosition, so each spawn begins its own hopping loop.
		base.StartCoroutine(this.ChangeGridPosition());
	}

	// Token: 0x0600096C RID: 2412 RVA: 0x00032DEB File Offset: 0x00030FEB
	public override void FrameChange(float old)
	{
		base.spriteRenderer.sprite = this.frames[(int)this.currenFrame].sprite;
		this.currenFrame += this.cycleSpeed * Global.gameSpeed;
		if (this.currenFrame >= this.frames.Length)
		{
			this.currenFrame = 0f;
		}
	}

	// Token: 0x0600096D RID: 2413 RVA: 0x00022437 File Offset: 0x00020637
	public override void Update()
	{
		base.Update();
	}

	// Token: 0x0600096E RID: 2414 RVA: 0x00032E29 File Offset: 0x00031029
	public override void Moving()
	{
		base.Moving();
		Vector3 localPosition = base.transform.localPosition;
		float velocity = 0f;
		// velocity is reset to zero each call, so SmoothDamp keeps no velocity between frames and eases
		// toward the lane each frame. Lanes are 36 units apart: -1, 0, 1 give x of -36, 0, 36.
		localPosition.x = Mathf.SmoothDamp(localPosition.x, this.gridPosition * 36, ref velocity, 0.05f);
		base.transform.localPosition = localPosition;
	}

	// Token: 0x0600096F RID: 2415 RVA: 0x00032E64 File Offset: 0x00031064
	private IEnumerator ChangeGridPosition()
	{
		for (;;)
		{
			int newGridPosition = 0;
			// Re-rolls until the lane differs from the current one, so every hop moves; Range(-1,
			// 2) gives -1, 0 or 1.
			do
			{
				newGridPosition = UnityEngine.Random.Range(-1, 2);
			}
			while (newGridPosition == this.gridPosition);
			this.gridPosition = newGridPosition;
			yield return new WaitForSeconds(1f);
		}
	}

	// Token: 0x04000CE5 RID: 3301
	public int gridPosition;

	// Token: 0x04000CE6 RID: 3302
	[Header("Switcher")]
	public float cycleSpeed = 0.1f;
}
