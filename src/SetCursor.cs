/*
 * Points the shared select cursor at target on start, and offers a handler that restores the
 * current sub-screen's default selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetCursor : MonoBehaviour {
    public SelectCursor selectCursor;
    public Selectable target;
    public SubSceneManager subSceneManager;

    void Start()
    {
        selectCursor.SetSelectAsFirst(target);
    }
    public void ReturnBack()
    {
        subSceneManager.SetCursorOnCurrentScreenDefault();
    }

}
