using UnityEngine;

// Token: 0x0200018E RID: 398
public class Eye : Enemy
{
	// Token: 0x04000CDD RID: 3293
	public SpriteRenderer eyeSR;

	// Token: 0x04000CDE RID: 3294
	public AnimationCurve movement;

	// Token: 0x06000959 RID: 2393 RVA: 0x00032A58 File Offset: 0x00030C58
	public override void Update()
	{
		// Remember the position before base.Update advances it, so the shot fires only on the
		// frame movingPos crosses 0.2, not on every frame after.
		float oldPosition = this.movingPos;
		base.Update();
		this.eyeSR.color = Color.Lerp(Color.white, Color.gray, this.hitRecover);
		if (this.movingPos >= 0.2f && oldPosition < 0.2f)
		{
			Singleton<AudioManager>.Instance.PlaySound("Game_Eye_Fire");
			Bullet bullet = Singleton<BulletsManager>.Instance.Spawn(base.transform.localPosition + new Vector3(0f, -8f, 0f), 1);
			// The vector runs from the ship to the eye, and the enemy bullet's negative speed sends
			// it from the eye to the ship, as the archer's (0, 1) goes down; normalized so the
			// bullet speed does not depend on distance.
			bullet.velocity = (-Singleton<Core>.Instance.ship.transform.position + this.eyeSR.transform.position).normalized;
		}
		this.eyeSR.transform.right = Singleton<Core>.Instance.ship.transform.position - this.eyeSR.transform.position;
		// Setting right aims the sprite's x axis at the ship; the extra 90 degrees turns it so the
		// sprite's own facing points there instead.
		this.eyeSR.transform.localRotation = Quaternion.Euler(this.eyeSR.transform.localRotation.eulerAngles + new Vector3(0f, 0f, 90f));
	}

	// Token: 0x0600095A RID: 2394 RVA: 0x00032B88 File Offset: 0x00030D88
	public override void Moving()
	{
		Vector3 localPosition = base.transform.localPosition;
		localPosition.y = Mathf.Round(this.ConvertPosition(this.movement.Evaluate(this.movingPos)) * 96f);
		base.transform.localPosition = localPosition;
	}
}
