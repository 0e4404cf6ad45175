/*
 * Component holding a Core reference; its Unity message methods are all empty.
 */
using UnityEngine;
using Rewired;

public class TouchButton : MonoBehaviour {
    public Core core;
    private void Start()
    {

    }
    private void Update()
    {

    }
    void LateUpdate()
    {

    }
    void OnGUI()
    {

    }
}
