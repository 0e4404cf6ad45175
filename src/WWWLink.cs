/*
 * Button-callable wrapper that opens the given URL with Application.OpenURL.
 */
using UnityEngine;

public class WWWLink : MonoBehaviour {
    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
