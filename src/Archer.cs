/*
 * Archer enemy whose vertical position follows an animation curve over its movement progress, and
 * which fires one bullet when that progress first passes 0.2.
 */
using UnityEngine;

public class Archer : Enemy
{
    [Header("Archer")]
    public AnimationCurve movement;

    public override void Update()
    {
        // Progress is read before the base update, so the crossing test below is true only on the
        // frame that steps over 0.2, giving one shot per pass.
        float oldPosition = movingPos;
        base.Update();
        if (movingPos >= 0.2f && oldPosition < 0.2f)
        {
            audioSource.PlayOneShot(AudioManager.Instance.soundsNames["Game_Archer_Fire"]);
            Bullet bullet = BulletsManager.Instance.Spawn(transform.localPosition + new Vector3(0f, -8f, 0f), 1);
            bullet.velocity = new Vector3(0f, 1f, 0f);
        }
    }
    public override void Moving()
    {
        Vector3 position = transform.localPosition;
        // The curve value goes through ConvertPosition, is scaled by 96, and is rounded to whole
        // units.
        position.y = Mathf.Round(ConvertPosition(movement.Evaluate(movingPos)) * 96f);
        transform.localPosition = position;
    }
}
