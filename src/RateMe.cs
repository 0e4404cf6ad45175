/*
 * Rate passes a store URL to Application.OpenURL, which the platform opens.
 */
using UnityEngine;

public class RateMe : MonoBehaviour {
    public void Rate() {
        Application.OpenURL("market://details?id=YOUR_ID");
    }
}
