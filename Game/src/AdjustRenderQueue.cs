/*
 * Sets this object's renderer, and the renderer of each direct child only (not deeper ones), to
 * one render queue value at start.
 */
using UnityEngine;

public class AdjustRenderQueue : MonoBehaviour {

    public int renderQueue = 4000;

    // Use this for initialization
    void Start () {
        this.GetComponent<Renderer>().material.renderQueue = renderQueue;
        Transform t = this.transform;
        // Each direct child must have a Renderer, since the result of GetComponent is used without
        // a null check.
        for(int i=0;i<t.childCount;i++){
            t.GetChild(i).gameObject.GetComponent<Renderer>().material.renderQueue = renderQueue;
        }
    }
}
