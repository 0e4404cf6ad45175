using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a SubSceneManager panel: the control selected when it shows and the screen that back leads
/// to.
/// </summary>
public class SelectCursorTarget : MonoBehaviour
{
    public Selectable selectable;
    public int backScreen;
}
