/*
 * A pooled pickup that, only during gameplay, moves from local y 96 down to -96 as movingPos rises
 * from 0 to 1. It swaps its sprite as movingPos crosses each frame's time, and OnSpawn resets both
 * counters so reused objects start over.
 */
using UnityEngine;
using Rewired;

public class Bonus : PoolableObject
{
    public Vector2 hitBox; // the area around the position in which it can interact with balls

    // graphics
    public float currenFrame;
    public Frame[] frames;
    public SpriteRenderer spriteRenderer;

    // moving
    internal float movingPos;
    public float speed = 0.25f;

    public override void OnSpawn()
    {
        currenFrame = 0f;
        movingPos = 0f;
    }
	
	void Start ()
    {
    }

    internal float ConvertPosition(float position)
    {
        // Maps 0 to 1 and 1 to -1; for example, 0.25 gives 0.5.
        return (position * 2 - 1) * -1;
    }

    public virtual void SetPosition(int spawnPosition)
    {
        // Each spawn slot is 36 units apart along x.
        transform.localPosition = new Vector3(4.5f * 8 * spawnPosition, 12 * 8, 0);
    }
	
	// Update is called once per frame
	void Update ()
    {
        float oldPosition = movingPos;

        if(Singleton<Core>.Instance.gameState == GameState.Gameplay)
        {
            movingPos += speed * Global.gameSpeed;
            Moving();
        }
        FrameChange(oldPosition);
    }

    public virtual void FrameChange(float old)
    {
        if(frames == null || frames.Length == 0) return;
        // Once every frame has been shown, the sprite stays on the last one.
        if(currenFrame >= frames.Length) return;

        // if our frame should update
        if(old < frames[(int)currenFrame].time && movingPos >= frames[(int)currenFrame].time){
            spriteRenderer.sprite = frames[(int)currenFrame].sprite;
            currenFrame++;
        }
    }

    public virtual void Use(CollisionManager collisionManager)
    {
        Singleton<AudioManager>.Instance.PlaySound("Game_Bonus");
    }

    public virtual void Moving()
    {
        Vector3 tmp = transform.localPosition;
        tmp.y = Mathf.Round(ConvertPosition(movingPos) * 12 * 8);
        transform.localPosition = tmp;
    }
}
