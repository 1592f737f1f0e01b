/*
 * Creates an FPS counter at startup, parents it under this scene-surviving object, and sets its
 * layer, label font and hot key.
 */
using UnityEngine;
using CodeStage.AdvancedFPSCounter;


/// <summary>
/// FPS Counter
///</summary>
/// 
public class MJMAFPSCounter : MonoBehaviour
{

    public Font labelsFont;

    AFPSCounter _aFPSCounter;

    void Awake()
    {
        DontDestroyOnLoad(this);
        _aFPSCounter = AFPSCounter.AddToScene();

        // As a child of this object, which is marked to survive scene loads, the counter is kept
        // across scene changes too.
        _aFPSCounter.transform.SetParent(transform);
        _aFPSCounter.transform.gameObject.layer = gameObject.layer;
        _aFPSCounter.LabelsFont = labelsFont;

        _aFPSCounter.hotKey = KeyCode.Escape;
    }
}
