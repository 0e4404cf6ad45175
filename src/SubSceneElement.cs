/*
 * Base component offering four empty overridable hooks, for the start and end of transitions to
 * and from a sub-scene.
 */
using UnityEngine;

public class SubSceneElement : MonoBehaviour {
    public virtual void TransitionToBegin()
    {

    }
    public virtual void TransitionToEnd()
    {

    }
    public virtual void TransitionFromBegin()
    {

    }
    public virtual void TransitionFromEnd()
    {

    }
}
