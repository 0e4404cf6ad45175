using UnityEngine;

/// <summary>
/// The light that the screen casts: Boost flashes it bright and it eases back.
/// </summary>
public class ScreenLightColor : Singleton<ScreenLightColor>
{
    public SpriteRenderer screenLight;
    public Color color = Color.gray;
    public Color boostColor = Color.white;
    // At gameSpeed 1 a boost eases back in 20 frames.
    public float speed = 0.05f;
    public float boost;

    void Update()
    {
        boost = Mathf.Clamp(boost - speed * Global.gameSpeed, 0f, 1f);
        screenLight.color = Color.Lerp(color, boostColor, boost);
    }

    public void Boost()
    {
        boost = 1f;
    }
}
