using UnityEngine;

[ExecuteInEditMode]
public class AnimatedColorSwap : MonoBehaviour
{
    public Gradient[] colors;

    public Texture2D colorPalette;
    public Material material;
    public Color32[] allColors;

    [Range(0,1)]
    public float value;
    public float updateRate;
    public float speed = 0.01f;

    // direction of changes
    public int direction = 1;

    // Use this for initialization
    void Start()
    {
        // BakePalette writes colors.Length entries here, so colors must not hold more than 8
        // gradients.
        allColors = new Color32[8]; // 8 is the same as colors.Length

        // A new game restarts the colour cycle from its low end.
        EventManager.Instance.StartListening("NewGame", Reset);

        // BakePaletteMap replaces this 8×1 texture straight away.
        colorPalette = new Texture2D(8, 1, TextureFormat.RGBA32, false, false);
        colorPalette.filterMode = FilterMode.Point; // PixelPerfect
        BakePaletteMap();
    }

    void OnDestroy()
    {
        // The event manager may outlive this component, so the listener goes with it; with no
        // manager left there is nothing to remove.
        EventManager.Instance?.StopListening("NewGame", Reset);
    }

    // Update is called once per frame
    void Update()
    {
        // updating color
        value = value + speed * direction * Global.gameSpeed;

        // Ping-pongs between -0.5 and 1.5. At speed 0.01 and 60 fps, one sweep of 2.0 takes 200
        // frames, about 3.3 s.
        if (value >= 1.5f)
        {
            direction = -1;
        }
        else if (value <= -0.5f)
        {
            direction = 1;
        }

        material.SetFloat("_ColorsLerp", value);
    }


    // colors into a file
    public void BakePalette()
    {
        for (int i = 0; i < colors.Length; i++)
        {
            // Outside 0–1 the clamp holds each gradient's end colour.
            allColors[i] = colors[i].Evaluate(Mathf.Clamp(value, 0, 1));
        }

        colorPalette.SetPixels32(allColors);
        colorPalette.Apply();

        material.SetTexture("_ColorPalette", colorPalette);
    }

    /// <summary>
    /// Can be rebaked from the inspector; ExecuteInEditMode also runs Start in the editor.
    /// </summary>
    [ContextMenu("Bake")]
    public void BakePaletteMap()
    {
        // One 256-texel row per gradient; column j samples at j/255, so columns 0 and 255 hit the
        // gradient ends. This needs at least 8 gradients.
        Color32[] allColors = new Color32[256 * 8];
        colorPalette = new Texture2D(256, 8, TextureFormat.RGBA32, false, false);
        colorPalette.filterMode = FilterMode.Point; // PixelPerfect
        colorPalette.wrapMode = TextureWrapMode.Repeat;

        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 256; j++)
            {
                allColors[j + i * 256] = colors[i].Evaluate(Mathf.Clamp(j / 255f, 0, 1));;
            }
        }

        colorPalette.SetPixels32(allColors);
        colorPalette.Apply();  

        material.SetTexture("_ColorPalette", colorPalette);
    }

    public void Reset()
    {
        // Restarts at the low turning point, moving upward.
        value = -0.5f;
        direction = 1;
    }
}
