using UnityEngine;

// Token: 0x020001A9 RID: 425
public class Explosion : PoolableObject
{
	// Token: 0x06000AFD RID: 2813 RVA: 0x0003EDC8 File Offset: 0x0003CFC8
	public override void OnSpawn()
	{
		this.timeLeft = this.lifeTime;
		this.audioSource.PlayOneShot(Singleton<AudioManager>.Instance.soundsNames[this.sound]);
	}

	// Token: 0x06000AFE RID: 2814 RVA: 0x0003EDF2 File Offset: 0x0003CFF2
	private void Start()
	{
		// Without pooling no OnSpawn call arrives, so Start sets up the timer and sound.
		if (!Global.pool)
		{
			this.OnSpawn();
		}
	}

	// Token: 0x06000AFF RID: 2815 RVA: 0x0003EE04 File Offset: 0x0003D004
	private void Update()
	{
		// Counts down in seconds at 60 frames per second.
		this.timeLeft -= 0.016666668f * Global.gameSpeed;
		if (this.timeLeft <= 0f)
		{
			ObjectPool.Despawn(base.gameObject, 0f);
		}
		for (int i = 0; i < this.explosionCircles.Length; i++)
		{
			float progress = Mathf.Clamp(1f - this.timeLeft / this.lifeTime, 0f, 1f);
			// Inner circles finish sooner: circle 0 takes an eighth of the lifetime, circle 1 a
			// sixth, circle 2 a quarter. Index 4 and up would never grow.
			progress = Mathf.Clamp(progress * (8 - i * 2), 0f, 1f);
			progress = this.explosionCurve.Evaluate(progress);
			// Outer circles grow bigger, to i+1 times the curve value, and fade as they grow.
			this.explosionCircles[i].transform.localScale = Vector3.one * progress * (i + 1);
			Color color = this.explosionCircles[i].color;
			color.a = 1f - progress;
			this.explosionCircles[i].color = color;
		}
	}

	// Token: 0x04000DEC RID: 3564
	public ParticleSystem particlesSystem;

	// Token: 0x04000DED RID: 3565
	public SpriteRenderer[] explosionCircles;

	// Token: 0x04000DEE RID: 3566
	public AnimationCurve explosionCurve;

	// Token: 0x04000DEF RID: 3567
	public float lifeTime = 10f;

	// Token: 0x04000DF0 RID: 3568
	public float timeLeft;

	// Token: 0x04000DF1 RID: 3569
	public AudioSource audioSource;

	// Token: 0x04000DF2 RID: 3570
	public string sound = "Game_Enemy_Explosion";
}
