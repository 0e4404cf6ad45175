/*
 * Moves the object down at a rate scaled by frame time and by the background's scroll speed,
 * wrapping from -limit back to +limit.
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{
    public BGScroll BGScroll;

    public float speed = 1f;
    public float limit = 256f;

    // Use this for initialization
    void Start()
    {
        Vector3 tmp = transform.localPosition;
        tmp.y = limit;
        transform.localPosition = tmp;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 tmp = transform.localPosition;
        tmp.y -= speed * Global.gameSpeed * BGScroll.speed;

        // With limit 256, the object travels 512 units before it wraps.
        if (tmp.y <= -limit)
        {
            tmp.y = limit;
        }

        transform.localPosition = tmp;
    }
}
