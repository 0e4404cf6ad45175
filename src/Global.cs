using UnityEngine;

public class Global : MonoBehaviour
{
    public bool _debug;
    public bool _pool;

    public static bool debug;
    public static bool pool;

    public static float gameSpeed = 1.0f;

	// Use this for initialization
	void Start ()
    {
        debug = _debug;
        pool = _pool;

        if (Application.targetFrameRate < 60)
        {
            // Raises the target frame rate to at least 60; the default of -1 is raised too.
            Application.targetFrameRate = 60;
        }
    }

    // Update is called once per frame
    void Update()
    {
		// Equals 1.0 at 60 fps and 2.0 at 30 fps, so per-frame steps scaled by it keep their speed
		// per second. It is 0 while timeScale is 0.
		gameSpeed = Time.deltaTime * 60.0f;
    }
}
