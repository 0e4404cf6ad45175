/*
 * When the TakeScreenshot button is pressed, pauses time and runs the algorithm events
 * repeatAlgorithm times, waiting delay real seconds before each one, then sets timeScale back to
 * 1. Events can call TakeScreenshot to save numbered PNGs into the data folder.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class ScreenshotMaker : MonoBehaviour
{
    private int count;
    private int queue;

    public static bool takingScreenshot = false;

    public UnityEvent[] algorithm;
    int step;

    public float delay = 0.025f;
    public int repeatAlgorithm = 2;

    private int languageCount = 2;

    public void Update()
    {
        // The static flag blocks a second run while one is still going.
        if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("TakeScreenshot") && !takingScreenshot)
        {
            Time.timeScale = 0.0f;
            StartCoroutine(TakeScreenshots());
        }
    }

    public void TakeScreenshot()
    {
        // Names combine the run count and shot index; for example, the second shot of the first
        // run is Screenshot0_1.png. Supersize 2 doubles the resolution.
        ScreenCapture.CaptureScreenshot(Application.dataPath + "/Screenshot" + count + "_" + queue + ".png", 2);
        queue++;
    }

    IEnumerator TakeScreenshots()
    {
        takingScreenshot = true;
        queue = 0;

        Time.timeScale = 0.0f;

        for (int z = 0; z < repeatAlgorithm; z++)
        {
            for (int i = 0; i < algorithm.Length; i++)
            {
                float pauseEndTime = Time.realtimeSinceStartup + delay;
                // Waits on real time, because WaitForSeconds would never end with timeScale at 0.
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
                algorithm[i].Invoke();

                step = i;
            }
        }


        // Sets 1 whatever the scale was before the run.
        Time.timeScale = 1.0f;
        takingScreenshot = false;
        count++;
    }
}
