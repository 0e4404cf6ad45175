/*
 * Trails a target with lag. Every delay frames at gameSpeed 1, it copies the target position into
 * buffer. On every frame it sits at buffer plus offset and random jitter, both scaled by
 * offsetGlobal.
 */
using UnityEngine;

public class FollowWithDelay : MonoBehaviour
{
    public Transform target;
    public int delay = 3;

    public Vector3 buffer;

    public static float offsetGlobal = 1f;
    public Vector3 offset;

    float record = 0;

    // Start is called before the first frame update
    void Start()
    {
        Reset();        
    }

    // Update is called once per frame
    void Update()
    {
        if (target == null)
            return;

        transform.position = buffer + offset * offsetGlobal + new Vector3(Random.value - 0.5f, Random.value - 0.5f, 0) * offsetGlobal;

        record += 1f * Global.gameSpeed;
        if (record >= delay)
        {
            // Keeps only the remainder, so with delay 3 a record of 7 becomes 1.
            record -= delay * (int)(record / delay);
            buffer = target.position;
        }
    }

    public void Reset()
    {
        // Parks the follower at y = -512 until the first sample.
        buffer = new Vector3(0f, -512f, 0f);
        transform.position = buffer;
        record = 0;
    }
}
