using UnityEngine;

// Token: 0x020001EF RID: 495
public class Shield : MonoBehaviour
{
	// Token: 0x0600111C RID: 4380 RVA: 0x000568E9 File Offset: 0x00054AE9
	private void Start()
	{
		// Starts hidden; Activate grows it from zero.
		base.transform.localScale = Vector3.zero;
	}

	// Token: 0x0600111D RID: 4381 RVA: 0x0005691C File Offset: 0x00054B1C
	private void Update()
	{
		if (this.active)
		{
			this.transition += this.appearSpeed * Global.gameSpeed;
		}
		else
		{
			this.transition -= this.disappearSpeed * Global.gameSpeed;
		}
		// Clamped so repeat activation or long fading never goes past full or below empty.
		this.transition = Mathf.Clamp(this.transition, 0f, 1f);
		base.transform.localScale = Vector3.one * this.transition;
		this.audioSource.volume = this.transition;
		// Blinks while almost empty and while fading out.
		if (this.almostOver || !this.active)
		{
			this.blinking += 0.5f * Global.gameSpeed;
			for (int i = 0; i < this.SR.Length; i++)
			{
				this.SR[i].color = new Color(this.SR[i].color.r, this.SR[i].color.g, this.SR[i].color.b, (1f - Mathf.Sin(this.blinking)) * 0.5f);
			}
		}
		// Reaching zero only happens after deactivation, since activating grows the transition
		// from zero; the end sound plays once because the object then turns off.
		if (this.transition <= 0f)
		{
			this.transition = 0f;
			this.ship.audioSource.PlayOneShot(Singleton<AudioManager>.Instance.soundsNames["Game_Shield_End"]);
			base.gameObject.SetActive(false);
		}
	}

	// Token: 0x0600111E RID: 4382 RVA: 0x00056ADC File Offset: 0x00054CDC
	public void Activate(bool active)
	{
		this.active = active;
		if (active)
		{
			base.gameObject.SetActive(true);
			this.blinking = 0f;
			// Each activation restarts the grow-in and blinking, and restores full alpha left over
			// from blinking.
			this.transition = 0f;
			for (int i = 0; i < this.SR.Length; i++)
			{
				this.SR[i].color = new Color(this.SR[i].color.r, this.SR[i].color.g, this.SR[i].color.b, 1f);
			}
		}
	}

	// Token: 0x04000E9F RID: 3743
	public float capacity;

	// Token: 0x04000EA0 RID: 3744
	public SpriteRenderer[] SR;

	// Token: 0x04000EA1 RID: 3745
	public AudioSource audioSource;

	// Token: 0x04000EA2 RID: 3746
	public bool active;

	// Token: 0x04000EA3 RID: 3747
	public Ship ship;

	// Token: 0x04000EA4 RID: 3748
	private float transition;

	// Token: 0x04000EA5 RID: 3749
	private float blinking;

	// Token: 0x04000EA6 RID: 3750
	public bool almostOver;

	// Token: 0x04000EA7 RID: 3751
	public float appearSpeed = 0.05f;

	// Token: 0x04000EA8 RID: 3752
	public float disappearSpeed = 0.1f;
}
