/*
 * Spawns and tracks enemies and bonuses for gameplay. Begin starts two endless coroutines and Stop
 * halts them. While the game is in Gameplay state, difficulty rises every frame. Difficulty
 * weights which enemy prefab each spawn picks and sets the wait between spawns through
 * difficultyCurve. Instances come from ObjectPool under enemiesPath or bonusesPath and are kept in
 * the enemies and bonuses lists, which Reset despawns and empties. Pause and UnPause stop and
 * restart the audio of any tracked Worm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemiesManager : MonoBehaviour
{
	[Header("Enemies")]
	public List<Enemy> enemies;

	public Enemy[] enemiesPrefabs;
	public Transform enemiesPath;
	[Range(0f, 1f)]
	public float difficulty;
	public AnimationCurve difficultyCurve;

	[Header("Bonuses")]
	public List<Bonus> bonuses;

	public Bonus[] bonusesPrefabs;
	public Transform bonusesPath;
	/// <summary>
	/// Seconds waited before each bonus attempt; Start and every successful bonus spawn replace it
	/// with a random whole number from 10 to 29.
	/// </summary>
	public int bonusSpawnTime = 30;
	public int doubleTimer = 3;

	/// <summary>
	/// Counts down once per enemy spawn; a double spawn needs it at zero or below, then refills it
	/// from doubleTimer.
	/// </summary>
	private int currentDoubleTimer;

	private void Start()
	{
		enemies = new List<Enemy> (64);
		currentDoubleTimer = doubleTimer;
		bonusSpawnTime = UnityEngine.Random.Range (10, 30);
	}

	private void Update()
	{
		if (Singleton<Core>.Instance.gameState == GameState.Gameplay)
			difficulty = Mathf.Clamp (difficulty + 0.00009f * Global.gameSpeed * 1f, 0f, 1f);
	}

	public void Reset()
	{
		difficulty = 0f;
		if (ForTrailer.trailer)
			difficulty = 0.8f;
		// Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
		for (int i = enemies.Count - 1; i >= 0; i--)
		{
			ObjectPool.Despawn (enemies [i].gameObject, 0f);
			enemies.RemoveAt (i);
		}
		for (int i = bonuses.Count - 1; i >= 0; i--)
		{
			ObjectPool.Despawn (bonuses [i].gameObject, 0f);
			bonuses.RemoveAt (i);
		}
	}

	public void Stop()
	{
		StopAllCoroutines ();
		currentDoubleTimer = doubleTimer;
	}

	public void Begin()
	{
		// Stopping first keeps a repeated Begin from running two copies of each spawn loop.
		StopAllCoroutines ();
		currentDoubleTimer = doubleTimer;
		StartCoroutine (Spawn ());
		StartCoroutine (SpawnBonus ());
	}

	public void Pause()
	{
		for (int i = enemies.Count - 1; i >= 0; i--)
			if (enemies [i].GetComponent<Worm> () != null)
				if (enemies [i].GetComponent<Worm> ().audioSource.isPlaying)
					enemies [i].GetComponent<Worm> ().audioSource.Stop ();
	}

	public void UnPause()
	{
		for (int i = enemies.Count - 1; i >= 0; i--)
			if (enemies [i].GetComponent<Worm> () != null)
				if (!enemies [i].GetComponent<Worm> ().audioSource.isPlaying)
					enemies [i].GetComponent<Worm> ().audioSource.Play ();
	}

	private IEnumerator Spawn()
	{
		while (true)
		{
			if (Singleton<Core>.Instance.gameState == GameState.Gameplay)
			{
				Enemy mobToSpawn = null;
				// Weighted pick: each prefab's spawnCurve at the current difficulty is its weight.
				// For weights 1 and 3 the sum is 4, and a randomPoint of 2.5 skips [0,1) and lands
				// in [1,4), so the second prefab is chosen.
				float allChanceSummator = 0f;
				for (int i = 0; i < enemiesPrefabs.Length; i++)
					allChanceSummator += enemiesPrefabs[ i ].spawnCurve.Evaluate(difficulty);
				float randomPoint = UnityEngine.Random.Range (0.0f, allChanceSummator);
				float chanceSummatorBefore = 0f;
				for (int i = 0; i < enemiesPrefabs.Length; i++)
				{
					if (randomPoint >= chanceSummatorBefore && randomPoint < chanceSummatorBefore + enemiesPrefabs[ i ].spawnCurve.Evaluate(difficulty))
					{
						mobToSpawn = enemiesPrefabs[ i ];
						break;
					}
					chanceSummatorBefore += enemiesPrefabs[ i ].spawnCurve.Evaluate(difficulty);
				}

				// Counts every spawn, not only doubles, so with doubleTimer 3 the earliest double
				// comes on the third spawn.
				currentDoubleTimer--;

				// Gives lane -1, 0 or 1, which SetPosition turns into x of -36, 0 or 36.
				int Position = UnityEngine.Random.Range (-1, 2);
				var newEnemy = ObjectPool.Spawn (mobToSpawn.gameObject, enemiesPath);
				newEnemy.GetComponent<Enemy> ().SetPosition (Position);
				enemies.Add (newEnemy.GetComponent<Enemy> ());
				bool shouldBeDouble = UnityEngine.Random.value >= 0.5f && difficulty >= mobToSpawn.doubleSpawnStart;
				if (currentDoubleTimer <= 0 && shouldBeDouble)
				{
					currentDoubleTimer = doubleTimer;
					int SecondPosition;
					// Redraws until the lane differs, so the pair never shares a lane.
					do
						SecondPosition = UnityEngine.Random.Range (-1, 2);
					while (Position == SecondPosition);
					newEnemy = ObjectPool.Spawn (mobToSpawn.gameObject, enemiesPath);
					newEnemy.GetComponent<Enemy> ().SetPosition (SecondPosition);
					enemies.Add (newEnemy.GetComponent<Enemy> ());
				}
			}

			// The 0.25 second floor is added on top of whatever the curve returns.
			yield return new WaitForSeconds (difficultyCurve.Evaluate(difficulty) + 0.25f);
		}
	}

	private IEnumerator SpawnBonus()
	{
		while (true)
		{
			// Waits before checking, so no bonus appears right at Begin. A failed check keeps the
			// same bonusSpawnTime for the next wait.
			yield return new WaitForSeconds (bonusSpawnTime);
			// Bonuses stop once distance comes within 25 of upgradeDistance.
			if (Singleton<Core>.Instance.gameState == GameState.Gameplay && Singleton<Core>.Instance.distance <= Singleton<Core>.Instance.upgradeDistance - 25f)
			{
				int bonusId = UnityEngine.Random.Range (0, bonusesPrefabs.Length);
				var bonusPrefab = bonusesPrefabs[ bonusId ].gameObject;
				var newBonus = ObjectPool.Spawn (bonusPrefab, bonusesPath);
				newBonus.GetComponent<Bonus> ().SetPosition (UnityEngine.Random.Range (-1, 2));
				bonuses.Add (newBonus.GetComponent<Bonus> ());
				bonusSpawnTime = UnityEngine.Random.Range (10, 30);
			}
		}
	}
}
