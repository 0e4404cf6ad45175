using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skip prompt of the intro. Press shows it; while it shows, Core skips the intro on the next
/// press.
/// </summary>
public class SkipIntro : MonoBehaviour
{
    public Text text;
    public float fade;
    public bool skiped;
    // The prompt fades out over about two seconds at gameSpeed 1.
    public float fadeSpeed = 1f / 120f;

    void Update()
    {
        fade = Mathf.Clamp(fade - fadeSpeed * Global.gameSpeed, 0f, 1f);
        Color color = text.color;
        color.a = fade;
        text.color = color;
    }

    public void Press()
    {
        fade = 1f;
        skiped = false;
    }
}
