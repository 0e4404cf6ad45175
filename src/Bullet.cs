using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Vector3 velocity = new Vector3(0f, 1f, 0f);
    public float speed = 1f;
    public bool player = true;

    public float movingPos;
    public int damage = 2;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Bullets freeze in every state but Gameplay and Upgrade. Step per frame is velocity ×
        // speed × gameSpeed.
        if (Core.Instance.gameState == GameState.Gameplay || Core.Instance.gameState == GameState.Upgrade)
        {
            Vector3 pos = transform.localPosition;
            pos += velocity * speed * Global.gameSpeed;
            transform.localPosition = pos;
        }
    }
}
