/*
 * Loads the scene named in sceneName whenever ChangeScene is called.
 */
using UnityEngine;

public class IxlelinLogo : MonoBehaviour
{
    public string sceneName;

    public void ChangeScene()
    {
        // Single mode by default, so currently loaded scenes are replaced.
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }
}
