using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns copies of prefabs. With Global.pool on, a despawned copy is kept and used again for the
/// same prefab; with it off, Spawn instantiates and Despawn destroys.
/// </summary>
public static class ObjectPool
{
    static Dictionary<GameObject, Stack<GameObject>> free = new Dictionary<GameObject, Stack<GameObject>>();
    static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(GameObject prefab, Transform parent)
    {
        if (!Global.pool)
        {
            return Object.Instantiate(prefab, parent);
        }

        GameObject obj = null;
        Stack<GameObject> stack;
        if (free.TryGetValue(prefab, out stack))
        {
            // Copies destroyed meanwhile (PopUpText destroys itself) are skipped.
            while (obj == null && stack.Count > 0)
            {
                obj = stack.Pop();
            }
        }

        if (obj == null)
        {
            obj = Object.Instantiate(prefab, parent);
            prefabOf[obj] = prefab;
        }
        else
        {
            obj.transform.SetParent(parent, false);
            obj.SetActive(true);
        }

        foreach (PoolableObject poolable in obj.GetComponents<PoolableObject>())
        {
            poolable.OnSpawn();
        }
        return obj;
    }

    public static void Despawn(GameObject obj, float delay = 0f)
    {
        if (delay > 0f)
        {
            obj.GetComponent<MonoBehaviour>().StartCoroutine(DespawnLater(obj, delay));
            return;
        }

        GameObject prefab;
        if (!Global.pool || !prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }

        // Taken out of its parent, so the parent's childCount counts only live objects.
        obj.SetActive(false);
        obj.transform.SetParent(null, false);
        if (!free.ContainsKey(prefab))
        {
            free[prefab] = new Stack<GameObject>();
        }
        free[prefab].Push(obj);
    }

    static IEnumerator DespawnLater(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        Despawn(obj);
    }
}
