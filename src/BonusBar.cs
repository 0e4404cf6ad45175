/*
 * Drains a fill image from full to empty, then hides the object; Activate restarts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusBar : MonoBehaviour
{
    public Image fillSprite;
    public float progress;

	void Start ()
    {
        
    }

    public void Activate()
    {
        gameObject.SetActive(true);
        progress = 1.0f;
        fillSprite.fillAmount = progress;
    }
	
	void Update ()
    {
        // gameSpeed is deltaTime * 60, so this drains 0.3 per second, about 3.3 seconds from full.
        progress -= 0.005f * Global.gameSpeed;
        fillSprite.fillAmount = progress;

        if(progress <= 0f){
            gameObject.SetActive(false);
        }
	}
}
