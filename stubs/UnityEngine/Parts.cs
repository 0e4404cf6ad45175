// Stand-in for Unity's assets, renderers, audio and UI parts: they keep the values scripts set and read, and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect;

        public Sprite(float width, float height)
        {
            rect = new Rect(0f, 0f, width, height);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }
    }

    public enum TextureFormat
    {
        RGBA32,
        ARGB32
    }

    public enum FilterMode
    {
        Point,
        Bilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;

        protected Texture()
        {
        }
    }

    // Pixels are stored row by row from the bottom: pixel (x, y) is at x + y * width.
    public class Texture2D : Texture
    {
        Color[] pixels;

        /// <summary>
        /// The format and mipChain arguments are ignored, and every pixel is stored as a Color. In
        /// Unity, they choose the pixel format and whether mipmaps are made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// The linear argument is ignored here. In Unity, it picks linear rather than sRGB colour
        /// space.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
            : this(width, height, format, mipChain)
        {
        }

        public void SetPixels32(Color32[] colors)
        {
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = colors[i];
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    pixels[(x + i) + (y + j) * width] = colors[i + j * blockWidth];
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        // Copies the source block of RenderTexture.active to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    pixels[(destX + i) + (destY + j) * width] = from.pixels[((int)source.x + i) + ((int)source.y + j) * from.width];
        }

        /// <summary>
        /// Does nothing in this stub, since pixels live only in the array. In Unity, Apply uploads
        /// changes made by SetPixels and ReadPixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    // Nothing renders into it; a host may paint pixels (x + y * width, from the bottom row).
    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public Color[] pixels;

        /// <summary>
        /// The depth argument is ignored here. In Unity, it sets the bits of the depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
    }

    public class Mesh : Object
    {
        Vector2[] uvs = new Vector2[0];

        public Vector2[] uv
        {
            get { return (Vector2[])uvs.Clone(); }
            set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    // Size of a UI element; each Graphic has its own.
    [Serializable]
    public class RectTransform
    {
        public Vector2 sizeDelta;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class SkinnedMeshRenderer : Component
    {
        float[] blendShapeWeights = new float[0];

        public void SetBlendShapeWeight(int index, float value)
        {
            if (index >= blendShapeWeights.Length)
                Array.Resize(ref blendShapeWeights, index + 1);
            blendShapeWeights[index] = value;
        }

        public float GetBlendShapeWeight(int index)
        {
            return index < blendShapeWeights.Length ? blendShapeWeights[index] : 0f;
        }
    }

    public class ParticleSystem : Component
    {
        // Total of all Emit counts, for a host to read.
        public int emittedCount;

        public void Emit(int count)
        {
            emittedCount += count;
        }
    }

    public class Camera : Behaviour
    {
    }

    // Plays nothing: Play and PlayOneShot print "sound CLIPNAME", and time does not advance.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public float panStereo;
        public bool loop;
        public float time;
        public bool isPlaying;
        // Plays when its object becomes active, and stops when it turns inactive.
        public bool playOnAwake;

        public void Play()
        {
            isPlaying = true;
            if (clip != null)
                Console.Out.WriteLine("sound " + clip.name);
        }

        // Rewinds, so the next Play starts from the beginning.
        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                Console.Out.WriteLine("sound " + clip.name);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public AudioMixerSnapshot(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Prints the snapshot's name and ignores timeToReach. In Unity, the mixer blends to the
        /// snapshot over that many seconds.
        /// </summary>
        public void TransitionTo(float timeToReach)
        {
            Console.Out.WriteLine("snapshot " + name);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        // Removes one equal listener, if any.
        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        // Calls a copy of the list, so a listener may add or remove listeners while it runs.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Selectable : Behaviour
    {
        // Stands in for the event system's current selection.
        public static Selectable selected;

        public void Select()
        {
            selected = this;
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
