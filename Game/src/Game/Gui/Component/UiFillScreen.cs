using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// A full-screen cover (a widget under the global UI root). Show turns it on and stretches its
    /// widget over the whole screen in the root's virtual pixels; Hide turns it off.
    /// </summary>
    public class UiFillScreen : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
            Fill();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Fill()
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget == null || Screen.width <= 0 || Screen.height <= 0)
            {
                return;
            }
            // The UI root scales its virtual height to the screen; the width follows the
            // screen's aspect.
            UIRoot root = GetComponentInParent<UIRoot>();
            int height = (root != null && root.activeHeight > 0) ? root.activeHeight : Screen.height;
            widget.height = height;
            widget.width = Mathf.CeilToInt(height * (float)Screen.width / Screen.height);
            widget.transform.localPosition = Vector3.zero;
        }
    }
}
