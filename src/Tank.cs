using UnityEngine;

// Token: 0x02000192 RID: 402
public class Tank : Enemy
{
	// Token: 0x06000972 RID: 2418 RVA: 0x00032E74 File Offset: 0x00031074
	public override void Update()
	{
		base.Update();
		// The shield's active state marks that the HP bonus was already given, so it is added only
		// once.
		if (this.movingPos >= 0.5f && !this.shield.gameObject.activeSelf)
		{
			base.audioSource.PlayOneShot(Singleton<AudioManager>.Instance.soundsNames["Game_Tank_Shield"]);
			this.shield.gameObject.SetActive(true);
			this.HP += this.shieldHP;
		}
		// Capping movingPos keeps the tank short of the curve's end, so it holds its place there.
		if (this.movingPos > 0.9f)
		{
			this.movingPos = 0.9f;
		}
	}

	// Token: 0x06000973 RID: 2419 RVA: 0x00032F10 File Offset: 0x00031110
	public override void Moving()
	{
		Vector3 localPosition = base.transform.localPosition;
		localPosition.y = Mathf.Round(this.ConvertPosition(this.movement.Evaluate(this.movingPos)) * 96f);
		base.transform.localPosition = localPosition;
	}

	// Token: 0x04000CE7 RID: 3303
	public SpriteRenderer shield;

	// Token: 0x04000CE8 RID: 3304
	public int shieldHP;

	// Token: 0x04000CE9 RID: 3305
	public AnimationCurve movement;
}
