/*
 * Switches between menu screens. Each screen is a CanvasGroup in elements with a matching
 * off-screen x offset in positions, so both arrays are indexed by screen number. ChangeScreen
 * activates the target at its offset and moves the select cursor to its default selectable. Update
 * then eases the old screen out to its offset and the new one in to x 0 while cross-fading alpha,
 * and hides the old one when done. BackButton and SetCursorOnCurrentScreenDefault both read the
 * current screen's SelectCursorTarget.
 */
using UnityEngine;

public class SubSceneManager : MonoBehaviour {
    public SelectCursor selectCursor;
    /// <summary>
    /// ChangeScreen sets this and Update clears it once transition reaches 1. The slide, fade and
    /// input updates run only while it is true.
    /// </summary>
    public bool transiationInProgress;
    public float transition;
    public int currentScreen;
    public int prevScreen;
    public CanvasGroup[] elements;
    /// <summary>
    /// X offset each screen starts from when entering and ends at when leaving; the on-screen
    /// position is x 0.
    /// </summary>
    public float[] positions;
    public float gameSpeedStandAlone;
    /// <summary>
    /// Only currentScreen's element starts active.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].gameObject.SetActive(i == currentScreen);
        }
    }

    private void Update()
    {
        gameSpeedStandAlone = Time.realtimeSinceStartup - gameSpeedStandAlone;
        if (transiationInProgress)
        {
            // Uses unscaled time, so it keeps running when time is paused. At 60 fps it adds 0.05
            // per frame, so a transition takes 20 frames, about a third of a second.
            transition += 0.05f * Time.unscaledDeltaTime * 60f;
            // Clamped to 1 before the positions below are written, so the last frame lands exactly
            // on the end values.
            if (transition >= 1f)
            {
                transition = 1f;
                transiationInProgress = false;
                elements[prevScreen].gameObject.SetActive(false);
            }
            Vector2 pos = elements[prevScreen].gameObject.transform.localPosition;
            // FADEIN slows toward the end: at transition 0.5 the outgoing screen is already three
            // quarters of the way to its offset.
            pos.x = Tools.Fade(transition, 0, positions[prevScreen], Tools.FadeType.FADEIN);
            elements[prevScreen].gameObject.transform.localPosition = pos;

            pos = elements[currentScreen].gameObject.transform.localPosition;
            pos.x = Tools.Fade(transition, positions[currentScreen], 0, Tools.FadeType.FADEIN);
            elements[currentScreen].gameObject.transform.localPosition = pos;
            elements[currentScreen].alpha = Tools.Fade(transition, 0, 1, Tools.FadeType.FADEIN);
            elements[prevScreen].alpha = Tools.Fade(transition, 1, 0, Tools.FadeType.FADEIN);

            // While a transition runs, only the incoming screen takes input and raycasts; these
            // flags are left alone otherwise.
            for (int i = 0; i < elements.Length; i ++ )
            {
                if (i == currentScreen)
                {
                    elements[i].interactable = true;
                    elements[i].blocksRaycasts = true;
                }
                else
                {
                    elements[i].interactable = false;
                    elements[i].blocksRaycasts = false;
                }
            }
        }
    }

    public void ChangeScreen(int screen)
    {
        // Choosing the screen already shown does nothing, and the cursor does not move.
        if (screen == currentScreen)
        {
            return;
        }
        // Interrupting a transition hides the screen that is still sliding out, so at most two
        // screens are active. The half-entered screen becomes prevScreen and slides out starting
        // from x 0.
        if (transiationInProgress)
        {
            elements[prevScreen].gameObject.SetActive(false);
        }
        
        prevScreen = currentScreen;
        currentScreen = screen;

        transition = 0f;
        transiationInProgress = true;
        // The new screen is activated and placed at its offset before Update first animates it.
        elements[currentScreen].gameObject.SetActive(true);
        Vector2 pos = elements[currentScreen].gameObject.transform.localPosition;
        pos.x = positions[currentScreen];
        elements[currentScreen].gameObject.transform.localPosition = pos;

        // The cursor moves only if the screen carries a SelectCursorTarget.
        if (elements[currentScreen].GetComponent<SelectCursorTarget>() != null)
        {
            selectCursor.SetSelectAsFirst(elements[currentScreen].GetComponent<SelectCursorTarget>().selectable);
        }
    }

    public void SetCursorOnCurrentScreenDefault()
    {
        if (elements[currentScreen].GetComponent<SelectCursorTarget>() != null)
        {
            selectCursor.SetSelectAsFirst(elements[currentScreen].GetComponent<SelectCursorTarget>().selectable);
        }
    }

    public void BackButton()
    {
        // Does nothing when the current screen has no SelectCursorTarget; ChangeScreen ignores a
        // backScreen equal to the current screen.
        if (elements[currentScreen].GetComponent<SelectCursorTarget>() != null)
        {
            ChangeScreen(elements[currentScreen].GetComponent<SelectCursorTarget>().backScreen);
        }
    }
}
