/*
 * An Enemy whose y follows the charge curve evaluated at movingPos. It resets its FollowWithDelay
 * objects on each spawn and plays a charge sound on the frame movingPos crosses 0.3.
 */
using UnityEngine;

public class Juggernaut : Enemy
{
	[Header("Juggernaut")]
	public AnimationCurve charge;
	public FollowWithDelay[] followWithDelays;

	public override void OnSpawn()
	{
		base.OnSpawn();
		for (int i = 0; i < followWithDelays.Length; i++)
			followWithDelays[ i ].Reset ();
	}

	public override void Update()
	{
		float oldValue = movingPos;
		base.Update ();
		if (movingPos >= 0.3f && oldValue < 0.3f)
			audioSource.PlayOneShot (Singleton<AudioManager>.Instance.soundsNames ["Game_Juggernaut_Charge"]);
	}

	public override void Moving()
	{
		Vector3 position = transform.localPosition;
		position.y = Mathf.Round( ConvertPosition (charge.Evaluate(movingPos)) * 96f );
		transform.localPosition = position;
	}
}
