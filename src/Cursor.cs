/*
 * Places the first four cursor images at the corners of a size rectangle and moves them outward
 * and back by up to move units, following |sin| of time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cursor : MonoBehaviour
{
    public Image[] cursorParts;

    public Vector2 size = new Vector2(24f, 24f);
    public float speed = 1f;
    public float move = 8f;

    // Use this for initialization
    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        for(int i = 0; i < cursorParts.Length; i++){
            // Index 0 goes top-left, 1 top-right, 2 bottom-left and 3 bottom-right.
            int x = (i % 2 == 0) ? -1 : 1;
            int y = (i > 1) ? -1 : 1;
            float moveByX = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad * speed)) * move;

            cursorParts[i].transform.localPosition = new Vector3(size.x / 2 * x + moveByX * x, size.y / 2 * y + moveByX * y, 0);
        }
    }
}
