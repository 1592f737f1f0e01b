/*
 * Slides a texture's UV window left by 0.01 each frame while showing a slice 0.6 wide, so the
 * sweep speed depends on the frame rate.
 */
using UnityEngine;

namespace Game.Gui.Component
{
    public class SweepLightEffects : MonoBehaviour
    {
        [SerializeField]
        private UITexture _texture;

        private float perSecend;
        private void Update()
        {
            perSecend -= 0.01f;
            _texture.uvRect = new Rect(perSecend,
                                        0f,
                                        0.6f,
                                        1f);
        }
    }
}
