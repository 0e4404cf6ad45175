/*
 * Ripples the screen image by shifting the UV coordinates of a mesh each frame. Add registers a
 * Distortion and boosts ScreenLightColor. Update tracks followed transforms, advances each
 * distortion with Global.gameSpeed and drops finished ones. It then rebuilds every UV from the
 * original plus the sum of active offsets, each scaled by curve at its normalized progress. World
 * positions map into 0..1 UV space as a 128 by 160 area centred on the origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class Distortion
{
    public Vector2 position;
    public Vector2 velocity;
    public Transform follow;
    public float radius;
    public float duration;
    public float progress;
    public float power;
    public bool type;
    public Distortion(Vector2 position, float radius, float duration, float power, bool type = false, Vector2 velocity = new Vector2(), Transform follow = null)
    {
        // World (0,0) maps to (0.5,0.5) and (-64,-80) to (0,0). The radius is scaled by the width
        // alone.
        this.position = new Vector2((position.x + 64f) / 128f, (position.y + 80f) / 160f);
        this.radius = radius / 128f;
        this.duration = duration;
        this.power = power;
        this.velocity = velocity;
        this.follow = follow;
        this.type = type;
    }
}
public class UVDistort : Singleton<UVDistort>
{
    public MeshFilter meshFilter;
    public Transform explosionsPath;

    private Vector2[] uvOriginal;
    private Vector2[] uv;

    public AnimationCurve curve;
    /// <summary>
    /// Created in Start, so Add must not run before Start.
    /// </summary>
    public List<Distortion> distortions;

    public void Add(Vector2 position, float radius, float duration, float power, bool type = false, Vector2 velocity = new Vector2(), Transform follow = null)
    {
        distortions.Add(new Distortion(position, radius, duration, power, type, velocity, follow));
        ScreenLightColor.Instance.Boost();
    }

    void Start () {
        instance = this;
        uvOriginal = meshFilter.mesh.uv;
        uv = new Vector2[uvOriginal.Length];
        distortions = new List<Distortion>();
    }
	
	void Update ()
    {
        // Iterates backwards so that removing an entry does not skip the next one.
        for (int i = distortions.Count -1; i >= 0; i --)
        {
            if (distortions[i].follow != null)
            {
                distortions[i].position = new Vector2((distortions[i].follow.position.x + 64f) / 128f, (distortions[i].follow.position.y + 80f) / 160f);
            }
            // Duration counts seconds at 60 fps and gameSpeed 1: duration 0.5 lasts 30 frames.
            distortions[i].progress += (1f / 60f) * Global.gameSpeed;
            if (distortions[i].progress >= distortions[i].duration)
            {
                distortions.Remove(distortions[i]);
            }
        }

        // With no distortions left, the original UVs are restored so the mesh is not left warped.
        if (distortions.Count != 0)
        {
            for (int i = 0; i < uv.Length; i++)
            {
                // Resets from the original each frame so offsets do not build up across frames.
                uv[i] = uvOriginal[i];
                for (int d = 0; d < distortions.Count; d++)
                {
                    Vector2 dir = new Vector2();
                    if (!distortions[d].type)
                    {
                        // Radial type: the offset points toward the centre and grows with
                        // distance, up to the radius. Points outside the radius are unaffected.
                        dir = distortions[d].position - uvOriginal[i];
                        if (dir.magnitude > distortions[d].radius)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Line type: only the x distance to a vertical line at position.x counts.
                        dir = uvOriginal[i] - new Vector2(distortions[d].position.x, uvOriginal[i].y);
                        if (dir.magnitude > distortions[d].radius)
                        {
                            continue;
                        }
                        dir.Normalize();
                        // Pulls along x toward the line with strength 1/clamp(distance, 0.7, 1),
                        // so about 1.43 for any distance under 0.7. A point exactly on the line
                        // has a zero vector and is not moved.
                        dir *= -1f / Mathf.Clamp(Vector2.Distance(uvOriginal[i], new Vector2(distortions[d].position.x, uvOriginal[i].y)), 0.7f, 1f);
                    }
                    float a = curve.Evaluate(distortions[d].progress / distortions[d].duration);

                    dir *= a;
                    // Example: radial, radius 0.1, vertex 0.1 away, curve 1, power 1 gives a shift
                    // of 0.005 toward the centre.
                    uv[i] += dir * 0.05f * distortions[d].power;

                }
            }

            meshFilter.mesh.uv = uv;
        }
        else
        {
            meshFilter.mesh.uv = uvOriginal;
        }

    }
}
