/*
 * Exposes the single photo sprite of a role photo grid cell through a read/write property.
 */
namespace Game.Gui.Component
{
    using UnityEngine;
    public class GridItemRolePhoto : MonoBehaviour
    {
        [SerializeField] private UISprite photo;
        #region Accessors
        public UISprite Photo
        {
            get { return photo; }
            set { photo = value; }
        }
        #endregion



    }
}
