/*
 * Shows one sprite from an array on an image. Increase steps forward and wraps, so with three
 * sprites index 2 goes to 0. Setting Selected shows the given index as is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CycleSpriteButton : MonoBehaviour
{
    private int selected = 0;
    public int Selected
    {
        get
        {
            return selected;
        }

        set
        {
            selected = value;
            image.sprite = sprites[selected];
        }
    }

    public Image image;
    public Sprite[] sprites;

    public void Increase()
    {
        selected++;
        if (selected >= sprites.Length)
        {
            selected = 0;
        }
        image.sprite = sprites[selected];
    }
}
