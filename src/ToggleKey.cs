/*
 * On the frame player 0 presses the Rewired action named by button, flips gameObjectToToggle's
 * active state and buttonToToggle's enabled flag, and invokes buttonToInvoke's click handlers. Any
 * of the three left null is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleKey : MonoBehaviour {
    public string button;
    public GameObject gameObjectToToggle;
    public Button buttonToToggle;
    public Button buttonToInvoke;
	
	// Update is called once per frame
	void Update () {
        // GetButtonDown is true only on the press frame, so holding the button does not repeat the
        // toggle.
        if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown(button))
        {
            if (gameObjectToToggle != null)
            {
                gameObjectToToggle.SetActive(!gameObjectToToggle.activeSelf);
            }
            if (buttonToToggle != null)
            {
                buttonToToggle.enabled = !buttonToToggle.enabled;
            }
            if (buttonToInvoke != null)
            {
                buttonToInvoke.onClick.Invoke();
            }
        }
	}
}
