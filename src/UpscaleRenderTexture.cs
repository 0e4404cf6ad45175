/*
 * Each frame copies a 128 by 160 render texture to the CPU and doubles every pixel into a 2 by 2
 * block, giving a 256 by 320 image. That image is uploaded as the material's _MainTex with
 * bilinear filtering, so the enlarged image is blurred only between blocks.
 */
using UnityEngine;
using Rewired;
public class UpscaleRenderTexture : MonoBehaviour
{
    public Material material;
    public RenderTexture renderTexture;
    public Texture2D originalTexture;
    public Texture2D texture;
    public Color[] textureColors;
    public Color[] textureColorsNew;
    void Start()
    {
        textureColors = new Color[128 * 160];
        textureColorsNew = new Color[128 * 160 * 4];

        originalTexture = new Texture2D(128, 160, TextureFormat.ARGB32, false);
        originalTexture.filterMode = FilterMode.Point;

        texture = new Texture2D(256, 320, TextureFormat.ARGB32, false);
        texture.filterMode = FilterMode.Bilinear;

        material.SetTexture("_MainTex", texture);
    }

    void Update()
    {
        // ReadPixels reads from the active render texture, so it is set before reading and cleared
        // after. The loops below assume renderTexture is 128 by 160.
        RenderTexture.active = renderTexture;
        originalTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        originalTexture.Apply();
        RenderTexture.active = null;

        // Pixels come back row by row from the bottom, so index i is x + y*128.
        textureColors = originalTexture.GetPixels();

        for (int i = 0; i < 128 * 160; i ++)
        {
            int x = i % 128;
            int y = i / 128;

            // Example: i=129 is x=1, y=1, and fills indices 514 and 515 and, one doubled row up,
            // 770 and 771.
            textureColorsNew[x*2 + y*2*256] = textureColors[i];
            textureColorsNew[x*2 + 1 + y*2*256] = textureColors[i];
            textureColorsNew[x * 2 + (y * 2 + 1) * 256] = textureColors[i];
            textureColorsNew[x * 2 + 1 + (y * 2 + 1) * 256] = textureColors[i];

        }

        texture.SetPixels(0, 0, 256, 320, textureColorsNew);
        texture.Apply();
    }
}
