/*
 * Static math helpers: decimal rounding, cubic Bezier points, angle-to-vector, and Fade. Fade
 * clamps a 0..1 progress, reshapes it with an easing curve and interpolates between start and end;
 * SubSceneManager uses it with FADEIN.
 */
using UnityEngine;

public class Tools : MonoBehaviour {
    /// <summary>
    /// Scales by 10^digits, rounds, then scales back: Round(3.14159, 2) goes 314.159, 314, 3.14.
    /// Mathf.Round sends exact halves to the even integer.
    /// </summary>
    public static float Round(float value, int digits)
    {
        float mult = Mathf.Pow(10.0f, digits);
        return Mathf.Round(value * mult) / mult;
    }

    /// <summary>
    /// Bernstein form of a cubic Bezier: t=0 gives p0, t=1 gives p3, and t=0.5 weights the points
    /// 1/8, 3/8, 3/8, 1/8. t is not clamped.
    /// </summary>
    public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        Vector3 p = uuu * p0; 
        p += 3 * uu * t * p1;
        p += 3 * u * tt * p2;
        p += ttt * p3; 

        return p;
    }

    public enum FadeType
    {
        FADEOUT,
        FADEIN,
        FADEBOTH,
        FADEBOTH2,
        INCENTER,
        BALL,
        STEPS,
        LAMP,
        JUMPOUT,
        JUMPIN
    }

    public static float Fade(float x, float start, float end, FadeType type)
    {
        // Progress outside 0..1 holds at the ends. Values that match no case fall to default and
        // interpolate linearly.
        x = Mathf.Clamp(x, 0, 1);

        switch (type)
        {
            default: break;
            case FadeType.FADEOUT:
                // Ease-in: 0.5 becomes 0.25.
                x = x * x;
                break;
            case FadeType.FADEIN:
                // Ease-out: 0.5 becomes 0.75.
                x = 1 - Mathf.Pow(x - 1, 2);
                break;
            case FadeType.FADEBOTH:
                // Smooth S-curve: 0.5 stays 0.5. FADEBOTH2 applies it twice for a steeper middle.
                x = Mathf.Pow(Mathf.Sin(x * Mathf.PI * 0.5f), 2);
                break;
            case FadeType.FADEBOTH2:
                x = Mathf.Pow(Mathf.Sin(x * Mathf.PI * 0.5f), 2);
                x = Mathf.Pow(Mathf.Sin(x * Mathf.PI * 0.5f), 2);
                break;
            case FadeType.INCENTER:
                // Slowest around the midpoint; x=0 gives about -0.02 and x=1 about 1.02, so it
                // slightly overshoots both ends.
                x = Mathf.Tan(x * 2 - 1) / 3f + 0.5f;
                break;
            case FadeType.BALL:
                // t swings three times between 0 and 1.3 and pulls the sine ease toward itself. At
                // x=0 and x=1, t is 0, so the ends land exactly on 0 and 1.
                float t = Mathf.Sin((x - 0.5f/6f) * Mathf.PI * 6) * 0.65f + 0.65f;
                x = t + Mathf.Sin(x * Mathf.PI * 0.5f) * (1f - t);
                break;
            case FadeType.STEPS:
                // Seven flat steps: 0.5 becomes 3/7, and only x=1 reaches 1.
                x = (int)(x * 7) / 7f;
                break;
            case FadeType.LAMP:
                // Keeps only the sign, so the output flickers between start and end. It is 0 at
                // x=0 and 1 at x=1.
                x = Mathf.Sin(Mathf.Pow(Mathf.Exp(1.25f - x), 2)*4);
                if (x > 0)
                    x = 1;
                else
                    x = 0;
                break;
            case FadeType.JUMPOUT:
                // Dips to about -0.26 near x=5/16 before rising to 1.
                x = x * x * 8f / 3f - x * 5f / 3f;
                break;
            case FadeType.JUMPIN:
                x -= 1;
                // Mirror of JUMPOUT: rises to about 1.26 near x=11/16, then settles on 1.
                x = -x * x * 8f / 3f - x * 5f / 3f + 1;
                break;
        }
        // The interpolation is unclamped, so curves that leave 0..1 overshoot start or end.
        return start + (end - start) * x;
    }
    public static Vector2 Fade(float x, Vector2 start, Vector2 end, FadeType type)
    {
        // Eases each component with the same curve.
        return new Vector2(Fade(x, start.x, end.x, type), Fade(x, start.y, end.y, type));
    }

    public static Vector2 Vector2FromAngle(float a)
    {
        // Takes degrees and returns a unit vector: 0 gives (1,0), 90 gives (0,1).
        a *= Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
    }
}
