/*
 * When Global.debug is on, shows the FPS measured over half-second windows, the average of the
 * last ten windows, and the lowest reading since the last five-second reset.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPS : MonoBehaviour
{
    int frameCount = 0;
    float dt = 0.0f;
    float fps = 0.0f;
    float updateRate = 2.0f;
    float allFPS;
    int   allFPSCount;
    float averageFPS;
    float minFPS = 60.0f;
    float minRefresh;

    Text text;
	// Use this for initialization
	void Start ()
    {
        text = GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(!Global.debug) return;

        minRefresh += Time.deltaTime;

        if( minRefresh >= 5.0f){
            minRefresh = 0.0f;
            // Resetting to 100 lets the next window's reading become the new minimum.
            minFPS = 100.0f;
        }

        frameCount++;
        dt += Time.deltaTime;
        if (dt > 1.0 / updateRate)
        {
            fps = frameCount / dt;
            frameCount = 0;
            // dt keeps the time that ran past half a second and carries it into the next window.
            dt -= 1.0f / updateRate;

            // get average FPS
            allFPS += fps;
            allFPSCount++;

            // set/check minFPS
            if(fps < minFPS){
                minFPS = fps;
            }

            if(allFPSCount >= 10){
                // With updateRate 2, the average covers ten windows, about five seconds.
                averageFPS = allFPS / allFPSCount;
                allFPS = 0.0f;
                allFPSCount = 0;
            }

            text.text = "fps:" + Mathf.Round(fps) + " avr:" + Mathf.Round(averageFPS) + " min:" + Mathf.Round(minFPS);
        }
    }
}
