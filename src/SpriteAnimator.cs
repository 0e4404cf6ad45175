/*
 * Copies the sprite at the truncated frame index onto the Image each frame; nothing here advances
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimator : MonoBehaviour {
    public Image SR;
    public Sprite[] sprites;
    public float frame;
    void Start () {
	}
	void Update () {
        SR.sprite = sprites[(int)frame];
    }
}
