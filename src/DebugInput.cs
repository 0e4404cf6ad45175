/*
 * Defines an empty Unity component, so attaching it to a GameObject adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Hashtable = System.Collections.Hashtable;


public class DebugInput : MonoBehaviour
{
}
