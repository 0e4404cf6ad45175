using UnityEngine;

/// <summary>
/// Shakes its transform around its rest position and passes a colour offset to its material; both
/// ease back to 0.
/// </summary>
public class Shake : Singleton<Shake>
{
    public float shakeMagnitude;
    public float colorMagnitude;
    public Material material;
    public float speed = 0.1f;

    Vector3 restPosition;

    void Start()
    {
        restPosition = transform.localPosition;
    }

    void Update()
    {
        shakeMagnitude = Mathf.Max(shakeMagnitude - speed * Global.gameSpeed, 0f);
        colorMagnitude = Mathf.Max(colorMagnitude - speed * Global.gameSpeed, 0f);
        transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeMagnitude;
        material.SetFloat("_ColorMagnitude", colorMagnitude);
    }
}
