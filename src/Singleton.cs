using UnityEngine;

/// <summary>
/// One live component of a type. Some subclasses set instance in Start; until then, or when they
/// never do, Instance finds the live object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
