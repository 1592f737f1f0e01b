using UnityEngine;

// Use this script to change render queue(overlap) for any renderer, eg. particle or 3d model
// First, Greate a 3d object for UIPanel
// Then, parent 3d model or particle to the 3d UIPanel(can't parent directly to the UIPanel)
// Add this script to particle ps(GetComponent<ParticleSystem>.gameObject)
// Then, particle render queue(overlap) will equal to UIPanel renderQueue(finalAlpha in the panel)
// If you want to change particle render queue(overlap), modify the offset

public class RenderQueueThief : MonoBehaviour
{
    /// <summary>
    /// AlphaSync fades tint colours with the panel's alpha; WidAlphaSync also multiplies in the
    /// widget's own alpha.
    /// </summary>
    public bool AlphaSync = true;
    public bool WidAlphaSync = false;

    public UIWidget Wid;

    private Renderer Rend;
    private bool _hasTintColor;
    private MaterialColor[] _matColors;
    /// <summary>
    /// Starts at 1 so no colour is written until the panel alpha first differs from full opacity.
    /// </summary>
    private float _finialAlpha = 1.0f;
    /// <summary>
    /// Added to the widget draw call's render queue; a positive offset draws the renderer above
    /// that widget's batch.
    /// </summary>
    private int _offsetRQ;
    public int offset
    {
        get { return _offsetRQ; }
        set { _offsetRQ = value; }
    }

    private struct MaterialColor
    {
        public bool HasTintColor;
        public int TintColorID;
        public Color TintColor;
        public MaterialColor(bool b)
        {
            HasTintColor = b;
            TintColorID = 0;
            TintColor = Color.white;
        }
    }

    private void Awake()
    {
        if (GetComponent<Renderer>() != null)
        {
            Rend = GetComponent<Renderer>();
        }
        else if (GetComponent<ParticleSystem>() != null)
        {
            // Particle systems are found through their renderer; a GameObject with neither
            // component leaves Rend null and the script does nothing.
            Rend = GetComponent<ParticleSystem>().GetComponent<Renderer>();
        }

        // Reading materials makes per-instance copies, so tints changed here do not touch shared
        // assets.
        if (Rend != null && Rend.materials != null)
        {
            _hasTintColor = false;
            _matColors = new MaterialColor[Rend.materials.Length];

            for (int i = 0; i < _matColors.Length; i++)
            {
                MaterialColor col = new MaterialColor(false);
                // _Color is preferred over _TintColor when a shader has both; the starting colour
                // is stored so alpha can scale it rather than replace it.
                if (Rend.materials[i].HasProperty("_Color"))
                {
                    col.HasTintColor = true;
                    col.TintColorID = Shader.PropertyToID("_Color");
                }
                else if (Rend.materials[i].HasProperty("_TintColor"))
                {
                    col.HasTintColor = true;
                    col.TintColorID = Shader.PropertyToID("_TintColor");
                }
                if (col.HasTintColor)
                {
                    col.TintColor = Rend.materials[i].GetColor(col.TintColorID);
                }
                _hasTintColor |= col.HasTintColor;
                _matColors[i] = col;
            }
        }
        if (Wid == null) //prefer a serialized field reference to this widget, but grab it from the parent if ii isn't there.
        {
            // Requires a parent transform; with no parent this line throws.
            Wid = transform.parent.GetComponent<UIWidget>();
        }
        if (Wid != null) //match to the 3d panel's layer.  (ideally, the 3d should be on the Unity2D layer, like the 2d ones.
        {
            gameObject.layer = Wid.gameObject.layer;
        }
    }

    private void LateUpdate()
    {
        if (Wid != null && Wid.panel != null && Rend != null)
        {
            Material[] mats = Rend.materials;
            // drawCall is null until NGUI batches the widget, so the queue is only set once a draw
            // call exists.
            if (Wid.drawCall != null && mats != null && mats.Length > 0)
            {
                int renderQ = Wid.drawCall.renderQueue + _offsetRQ;
                for (int i = 0; i < mats.Length; i++)
                {
                    mats[i].renderQueue = renderQ;
                }
            }

            if (Rend.materials != null && _hasTintColor && AlphaSync)
            {
                float finalAlpha = Wid.panel.finalAlpha * (WidAlphaSync ? Wid.finalAlpha : 1f);

                // Writing only on change avoids setting material colours every frame.
                if (_finialAlpha != finalAlpha)
                {
                    _finialAlpha = finalAlpha;
                    // White with the target alpha keeps each stored RGB and scales only its alpha,
                    // e.g. alpha 0.8 at panel alpha 0.5 gives 0.4.
                    Color targetColor = new Color(1, 1, 1, _finialAlpha);

                    for (int i = 0; i < _matColors.Length; i++)
                    {
                        if (_matColors[i].HasTintColor)
                        {
                            Rend.materials[i].SetColor(_matColors[i].TintColorID, _matColors[i].TintColor * targetColor);
                        }
                    }
                }
            }
        }
    }
}
