/*
 * Scrolls a RawImage by rewriting its uvRect each frame, snapping the offsets to texel steps of
 * 1/textureSize.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGScroll : MonoBehaviour
{
    public RawImage rawImage;
    
    public float horizontalUsualSpeed;
    public float progress;
    public bool special;

    public float speed = 1f;
    public float xSpeed = 8;
    public int textureSize = 128;

    // Update is called once per frame
    void Update ()
    {
        progress += speed * 1 * Time.deltaTime;
        if(progress >= 1){
            // Dropping the integer part keeps progress in [0,1); for example, 1.3 becomes 0.3.
            progress -= (int)progress;
        }
        
        Rect tmp = rawImage.uvRect;

        
        // Steps x through 0, 0.25, 0.5 and 0.75, changing xSpeed times per second, unless
        // horizontalUsualSpeed replaces it below.
        tmp.x = (int)(Time.timeSinceLevelLoad * xSpeed % 4) * 0.25f;
        if(horizontalUsualSpeed > 0f){
            tmp.x = Mathf.Round(progress * horizontalUsualSpeed * textureSize) / textureSize;
        }
        
        tmp.y = Mathf.Round(progress * textureSize) / textureSize;

        if(special){
            // (sin + 1) / 2 lies in [0,1], so width and height swing between 0.5 and 1.0.
            tmp.width = ((Mathf.Sin(Time.timeSinceLevelLoad) + 1) / 2 * 0.5f + 0.5f);
            tmp.height = ((Mathf.Cos(Time.timeSinceLevelLoad * 1.25f) + 1) / 2 * 0.5f + 0.5f);
        }

        rawImage.uvRect = tmp;
    }
}
