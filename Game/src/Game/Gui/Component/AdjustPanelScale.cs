/*
 * Scales a panel down to _ratio when the root panel's window is narrower than UIRoot's
 * manualWidth. Update retries until a parent, a UIRoot and a root UIPanel are all found, then the
 * component disables itself. Awake disables it when the object has no PanelBase.
 */
using Game.Core.Gui.Panel;
using UnityEngine;

namespace Game.Gui.Component
{
    [RequireComponent(typeof(UIPanel))]
    public class AdjustPanelScale : MonoBehaviour
    {
        [SerializeField]
        private float _ratio = 0.9f;

        void Awake()
        {
            if(GetComponent<PanelBase>() == null)
            {
                this.enabled = false;
                return;
            }
        }

        void Start(){
            DoAdjust();
        }

        void Update(){
            DoAdjust();
        }

        void DoAdjust(){
            // Each early return leaves the component enabled, so Update tries again next frame
            // until the hierarchy is complete.
            if(this.transform.parent == null)
                return;
            UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
            if(root == null)
                return;
            UIPanel panel = root.gameObject.GetComponent<UIPanel>();
            if(panel == null)
                return;
            // For example, a window 960 wide under a manualWidth of 1280 sets the scale to 0.9; a
            // 1400-wide window leaves the scale untouched.
            if(panel.GetWindowSize().x < root.manualWidth){
                this.transform.localScale = Vector3.one * _ratio;
            }
            this.enabled = false;
        }
    }
}
