/*
 * A pooled enemy that moves along a progress value, movingPos. During gameplay movingPos grows
 * with speed and gameSpeed, and its value is mapped to a local y. OnSpawn clears per-life state
 * and runs from Start only when pooling is off. GotHit sets hitRecover to 0, and Update then
 * raises it each frame to fade the tint from white toward gray. frames holds sprites shown as
 * movingPos passes each frame's time.
 */
using System;
using UnityEngine;

public class Enemy : PoolableObject
{
	[Range(0, 10)]
	public int probability = 1;
	[Header("Basic")]
	public float HP = 10f;
	public int price = 25;
	[Range(0.5f, 2.5f)]
	public float speed = 0.2f;
	internal float hitRecover = 1f;

	[Header("Spawn")]
	public AnimationCurve spawnCurve;
	[Range(0f, 1f)]
	public float doubleSpawnStart;
	[Range(0f, 1f)]
	public float spawnStart;
	private float currentHP;

	public float spawnTime;
	public Vector2 hitBox;

	public SpriteRenderer spriteRenderer;
	public AudioSource audioSource;

	public float movingPos;
	public bool deleteMe;

	public float currenFrame;
	public Frame[] frames;

	public virtual void Start()
	{
		if ( !Global.pool )
			OnSpawn ();
	}

	public override void OnSpawn()
	{
		currenFrame = 0f;
		hitRecover = 1f;
		currentHP = HP;
		deleteMe = false;
		movingPos = 0.0f;
	}

	internal float ConvertPosition(float position)
	{
		// Maps 0 to 1, 0.5 to 0 and 1 to -1; Moving multiplies by 96, so y runs from 96 down to
		// -96.
		return ( position * 2f - 1f ) * -1f;
	}

	public virtual void SetPosition(int spawnPosition)
	{
		transform.localPosition = new Vector3 (36 * spawnPosition, 96, 0);
	}

	public virtual void Update()
	{
		float oldValue = movingPos;
		if (Singleton<Core>.Instance.gameState == GameState.Gameplay)
		{
			movingPos += speed * 0.005f * Global.gameSpeed;
			Moving ();
		}
		hitRecover += 0.15f * Global.gameSpeed;
		spriteRenderer.color = Color.Lerp (Color.white, Color.gray, hitRecover);
		FrameChange (oldValue);
	}

	public virtual void FrameChange(float old)
	{
		// Shows at most one new frame per Update and relies on frames being ordered by time.
		if (frames != null && frames.Length > 0 && currenFrame < frames.Length && old <= frames[ (int)currenFrame ].time && movingPos >= frames[ (int)currenFrame ].time)
		{
			spriteRenderer.sprite = frames[ (int)currenFrame ].sprite;
			currenFrame ++;
		}
	}

	public virtual void Moving()
	{
		Vector3 position = transform.localPosition;
		position.y = Mathf.Round( ConvertPosition (movingPos) * 96f );
		transform.localPosition = position;
	}

	public bool GotHit(float damage)
	{
		hitRecover = 0f;
		currentHP -= damage;
		// Returns true on the hit that brings HP to zero or below.
		return currentHP <= 0f;
	}
}
