using UnityEngine;

/// <summary>
/// Gives every renderer on this object and its children one render queue. The queue starts as
/// the one the object's first material already has, so a caller can raise it relatively
/// (renderQueue += 10000) right after adding the component; it is applied on Start and again
/// whenever it changes.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    public int renderQueue = 3000;

    private int _applied = int.MinValue;

    void Awake()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        if (renderers.Length > 0 && renderers[0].material != null)
        {
            renderQueue = renderers[0].material.renderQueue;
        }
    }

    void Start()
    {
        Apply();
    }

    void Update()
    {
        if (_applied != renderQueue)
        {
            Apply();
        }
    }

    private void Apply()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            Material[] materials = renderers[i].materials;
            for (int j = 0; j < materials.Length; j++)
            {
                materials[j].renderQueue = renderQueue;
            }
        }
        _applied = renderQueue;
    }
}
