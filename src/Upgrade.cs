/*
 * Runs the shop between stages. While active, buttons 0 and 3 move a wrapping cursor, and button 2
 * either buys the selected bar upgrade or, on the last item, closes the shop by playing
 * UpgradeOut. Each press that gets past the active check ends by snapping the cursor object onto
 * the selected item's local position. Reset puts the cursor back on the first item.
 */
using UnityEngine;

/// <summary>
/// The shop between stages: money buys a bigger shield or beam bar, and continue starts the next
/// stage.
/// </summary>
public class Upgrade : MonoBehaviour
{
    public bool active;
    public Cursor cursor;
    // The items in cursor order: shield, beam, continue.
    public Transform[] items;
    public int shieldPrice = 500;
    public int beamPrice = 500;
    public int cursorPosition;

    public void Reset()
    {
        cursorPosition = 0;
        UpdateCursor();
    }

    public void ButtonPressed(int button)
    {
        // Continue clears active, so presses made during UpgradeOut are dropped until something
        // sets active again.
        if (!active)
        {
            return;
        }

        switch (button)
        {
            case 0:
                AudioManager.Instance.PlaySound("GameUI_Move");
                // The cursor wraps: with three items, moving up from 0 lands on 2, the continue
                // entry.
                cursorPosition = cursorPosition > 0 ? cursorPosition - 1 : items.Length - 1;
                break;
            case 3:
                AudioManager.Instance.PlaySound("GameUI_Move");
                cursorPosition = cursorPosition < items.Length - 1 ? cursorPosition + 1 : 0;
                break;
            case 2:
                // Any position past 1 counts as continue.
                if (cursorPosition == 0)
                {
                    Buy(Core.Instance.ship.shieldBar, shieldPrice);
                }
                else if (cursorPosition == 1)
                {
                    Buy(Core.Instance.ship.cannonBar, beamPrice);
                }
                else
                {
                    AudioManager.Instance.PlaySound("GameUI_Select");
                    active = false;
                    Core.Instance.screenAnimator.Play("UpgradeOut");
                }
                break;
        }
        UpdateCursor();
    }

    void Buy(PowerBar bar, int price)
    {
        Score score = Core.Instance.score;
        // A purchase the player can't afford changes nothing and plays no sound. A successful one
        // raises the bar's maximum by exactly one.
        if (score.money >= price)
        {
            AudioManager.Instance.PlaySound("GameUI_Select");
            score.money -= price;
            bar.ChangeMax(bar.maxAmount + 1);
        }
    }

    void UpdateCursor()
    {
        cursor.transform.localPosition = items[cursorPosition].localPosition;
    }
}
