/*
 * Keeps the list of live bullets. Spawn takes a pooled instance of a prefab under spawnPath,
 * places it and records it. Reset returns every listed bullet to the pool. ThereIsEnemeBullet
 * reports whether any bullet with player false remains. CollisionManager also despawns and removes
 * entries from this list directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletsManager : Singleton<BulletsManager>
{
    public Transform spawnPath;

    public GameObject[] bulletsPrefabs;

    public List<Bullet> bullets;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        bullets = new List<Bullet>(64);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public Bullet Spawn(Vector3 position, int type)
    {
        // type is an index into bulletsPrefabs, for example 1 for the Archer's shots.
        GameObject newGameObject = ObjectPool.Spawn(bulletsPrefabs[type], spawnPath);
        newGameObject.transform.localPosition = position;
        bullets.Add(newGameObject.GetComponent<Bullet>());
        return newGameObject.GetComponent<Bullet>();
    }

    public void Reset()
    {
        // Counting down keeps indices valid while RemoveAt shrinks the list.
        for (int i = bullets.Count - 1; i >= 0; i--)
        {
            ObjectPool.Despawn(bullets[i].gameObject);
            bullets.RemoveAt(i);
        }
    }

    public bool ThereIsEnemeBullet()
    {
        for (int i = bullets.Count - 1; i >= 0; i--)
        {
            if (bullets[i].player == false)
                return true;
        }

        return false;
    }
}
