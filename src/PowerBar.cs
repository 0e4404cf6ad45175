using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000224 RID: 548
public class PowerBar : MonoBehaviour
{
	// Token: 0x170001B5 RID: 437
	// (get) Token: 0x060012B5 RID: 4789 RVA: 0x0005D0A2 File Offset: 0x0005B2A2
	public bool readeToUse
	{
		get
		{
			// Ready only once the bar is completely full.
			return this.amount >= this.maxAmount;
		}
	}

	// Token: 0x170001B6 RID: 438
	// (get) Token: 0x060012B6 RID: 4790 RVA: 0x0005D0B5 File Offset: 0x0005B2B5
	public bool almostOver
	{
		get
		{
			return this.inUse && this.amount <= this.almostOverAmount;
		}
	}

	// Token: 0x060012B7 RID: 4791 RVA: 0x0005D0D2 File Offset: 0x0005B2D2
	public bool Use()
	{
		// Starting requires a full bar; Update then drains it until empty, and it cannot restart
		// while refilling.
		if (!this.readeToUse)
		{
			return false;
		}
		this.inUse = true;
		return true;
	}

	// Token: 0x060012B8 RID: 4792 RVA: 0x0005D0E8 File Offset: 0x0005B2E8
	public void ChangeMax(float maxAmount)
	{
		// Keeps the fill ratio across the change, e.g. 0.5 of max 1 becomes 1 of max 2. Assumes
		// the old maxAmount is not zero.
		float fillRatio = this.amount / this.maxAmount;
		this.maxAmount = maxAmount;
		this.amount = maxAmount * fillRatio;
		Vector2 sizeDelta = this.contentImage.rectTransform.sizeDelta;
		// Bar height grows with maxAmount in units of the sprite height; the content is 4 pixels
		// shorter so it sits inside the frame.
		sizeDelta.y = this.barImage.sprite.rect.height * maxAmount - 4f;
		this.contentImage.rectTransform.sizeDelta = sizeDelta;
		sizeDelta = this.barImage.rectTransform.sizeDelta;
		sizeDelta.y = this.barImage.sprite.rect.height * maxAmount;
		this.barImage.rectTransform.sizeDelta = sizeDelta;
		this.contentImage.fillAmount = this.amount / maxAmount;
	}

	// Token: 0x060012B9 RID: 4793 RVA: 0x0005D1B2 File Offset: 0x0005B3B2
	private void Start()
	{
		this.color = this.contentImage.color;
	}

	// Token: 0x060012BA RID: 4794 RVA: 0x0005D1C5 File Offset: 0x0005B3C5
	public void Reset(bool refill = false)
	{
		this.inUse = false;
		this.amount = (refill ? this.maxAmount : 0f);
		this.contentImage.fillAmount = (refill ? 1 : 0);
		this.blinking = 0f;
	}

	// Token: 0x060012BB RID: 4795 RVA: 0x0005D204 File Offset: 0x0005B404
	private void Update()
	{
		if (Singleton<Core>.Instance.gameState == GameState.Gameplay)
		{
			if (!this.inUse)
			{
				// Readiness is taken before refilling, so the reload sound and icon flash fire
				// only on the frame the bar turns full.
				bool wasReady = this.readeToUse;
				// The divide by 60 assumes 60 frames per second: at cooldownSpeed 0.1 a full bar
				// of 1 takes 10 seconds at gameSpeed 1.
				this.amount += this.cooldownSpeed * Global.gameSpeed / 60f;
				if (this.amount >= this.maxAmount)
				{
					this.amount = this.maxAmount;
				}
				if (this.readeToUse)
				{
					this.blinking += 0.1f * Global.gameSpeed;
					this.contentImage.color = Color.Lerp(this.color, Color.white, (1f - Mathf.Sin(this.blinking)) * 0.25f);
				}
				else
				{
					this.blinking = 0f;
					this.contentImage.color = this.color;
				}
				if (!wasReady && this.readeToUse)
				{
					Singleton<AudioManager>.Instance.PlaySound("Game_Reloaded");
					this.iconAnim = 0f;
				}
			}
			else
			{
				// At useSpeed 0.25 a full bar of 1 drains in 4 seconds; reaching zero ends use on
				// its own.
				this.amount -= this.useSpeed * Global.gameSpeed / 60f;
				if (this.amount <= 0f)
				{
					this.amount = 0f;
					this.inUse = false;
				}
				this.blinking += 0.5f * Global.gameSpeed;
				this.contentImage.color = Color.Lerp(this.color, Color.white, (1f - Mathf.Sin(this.blinking)) * 0.5f);
			}
			this.contentImage.fillAmount = this.amount / this.maxAmount;
		}
		// Runs even outside gameplay, so the highlight keeps fading. It starts at 1, so it stays
		// hidden until a reload sets it to 0.
		this.iconAnim += 0.05f * Global.gameSpeed;
		this.iconImageHighlight.transform.localScale = Vector3.one * (this.iconAnim * 2f + 1f);
		this.iconImageHighlight.color = new Color(1f, 1f, 1f, 1f - this.iconAnim);
		this.iconImage.color = (this.readeToUse ? Color.white : (this.inUse ? Color.Lerp(Color.gray, Color.white, (1f - Mathf.Sin(this.blinking)) * 0.5f) : Color.black));
	}

	// Token: 0x04000F84 RID: 3972
	public Image barImage;

	// Token: 0x04000F85 RID: 3973
	public Image contentImage;

	// Token: 0x04000F86 RID: 3974
	public Image iconImage;

	// Token: 0x04000F87 RID: 3975
	public Image iconImageHighlight;

	// Token: 0x04000F88 RID: 3976
	private Color color;

	// Token: 0x04000F89 RID: 3977
	private float blinking;

	// Token: 0x04000F8A RID: 3978
	public float amount;

	// Token: 0x04000F8B RID: 3979
	public float maxAmount = 1f;

	// Token: 0x04000F8C RID: 3980
	public float almostOverAmount = 0.5f;

	// Token: 0x04000F8D RID: 3981
	public bool inUse;

	// Token: 0x04000F8E RID: 3982
	private float iconAnim = 1f;

	// Token: 0x04000F8F RID: 3983
	[Header("Speeds in seconds for 1 unit")]
	public float cooldownSpeed = 0.1f;

	// Token: 0x04000F90 RID: 3984
	public float useSpeed = 0.25f;
}
