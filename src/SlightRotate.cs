/*
 * Rocks the object around its starting local rotation, swinging each axis up to its angle in a
 * sine wave, with a random phase per instance so that copies move out of step.
 */
using UnityEngine;

public class SlightRotate : MonoBehaviour
{
    public Vector3 angles = new Vector3(30f, 30f, 30f);
    public float speed = 1.0f;

    private Vector3 seed = Vector3.zero;
    private Vector3 defaultRotation = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        // Random offsets of up to 51200 give each instance a different phase.
        seed = new Vector3(Random.value * 1024 * 50, Random.value * 1024 * 50, Random.value * 1024 * 50);
        defaultRotation = transform.localRotation.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Dividing time by 3, 2 and 4 gives periods of about 18.8, 12.6 and 25.1 seconds at speed
        // 1.
        transform.localRotation = Quaternion.Euler(new Vector3(
            Mathf.Sin(Time.timeSinceLevelLoad / 3.0f * speed + seed.x) * angles.x + defaultRotation.x,
            Mathf.Sin(Time.timeSinceLevelLoad / 2.0f * speed + seed.y) * angles.y + defaultRotation.y,
            Mathf.Sin(Time.timeSinceLevelLoad / 4.0f * speed + seed.z) * angles.z + defaultRotation.z
        ));
    }
}
