using UnityEngine;

/// <summary>
/// A component of a pooled object; ObjectPool calls OnSpawn each time the object is spawned.
/// </summary>
public class PoolableObject : MonoBehaviour
{
    public virtual void OnSpawn()
    {
    }
}
