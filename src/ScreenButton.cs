/*
 * Rewrites a title label whenever Core's game state changes, using titles at the state's enum
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenButton : MonoBehaviour {

    public Text titleText;
    public string[] titles;

    /// <summary>
    /// Starts at the enum default, ArcadeIn, so the label is first written on the first change away
    /// from it.
    /// </summary>
    GameState gamestate;
    public void Update()
    {
        if (gamestate != Core.Instance.gameState)
        {
            gamestate = Core.Instance.gameState;
            titleText.text = titles[(int)gamestate];
        }

    }
}
