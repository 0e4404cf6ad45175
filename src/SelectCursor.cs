using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu cursor: it marks the selected control.
/// </summary>
public class SelectCursor : MonoBehaviour
{
    public void SetSelectAsFirst(Selectable selectable)
    {
        selectable.Select();
        transform.position = selectable.transform.position;
    }
}
