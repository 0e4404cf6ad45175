/*
 * Shows the on-screen button panel only in landscape (width at least height) with screenControl
 * set, and not while entering from ArcadeIn or Logo. Start sets the first visibility; Update
 * rechecks every frame unless a screenshot is being taken.
 */
using UnityEngine;

public class ScreenButtons : MonoBehaviour {
    public GameObject content;
    public Camera camera;
    public Vector3 verticalPosition;
    public Vector3 horizontalPosition;
    public Vector3 verticalRotation;
    public Vector3 horizontalRotation;
    public bool screenControl;
    private void Start()
    {

        if (Screen.width >= Screen.height && screenControl)
        {
            content.SetActive(Core.Instance.gameState != GameState.ArcadeIn && Core.Instance.gameState != GameState.Logo);
        }
        else
        {
            content.SetActive(false);
        }
        
    }
    private void Update()
    {
        if (ScreenshotMaker.takingScreenshot)
        {
            return;
        }

        // Only switches the panel on from the hidden state. Once it is shown, only portrait
        // orientation or screenControl off hide it again; a later ArcadeIn or Logo state does not.
        if (!content.activeSelf && Screen.width >= Screen.height && screenControl)
        {
            content.SetActive(Core.Instance.gameState != GameState.ArcadeIn && Core.Instance.gameState != GameState.Logo);
        } else if (content.activeSelf)
        {
            if (Screen.width < Screen.height || !screenControl)
            {
                content.SetActive(false);
            }
        }
    }
}
