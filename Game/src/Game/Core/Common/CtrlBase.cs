using UnityEngine;

namespace Game.Core.Common
{
    /// <summary>
    /// The component that drives a built GameObject (panel, fx, audio). Initiate hands it its asset,
    /// Destroy removes its GameObject, and the destroy hook runs once for an initiated ctrl.
    /// </summary>
    public class CtrlBase : MonoBehaviour
    {
        private bool _initiated;
        private bool _destroyed;

        public void Initiate(params object[] args)
        {
            OnCtrlInitiate(args);
            _initiated = true;
        }

        public void Destroy()
        {
            CallCtrlDestroy();
            if (gameObject != null)
            {
                Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// A new ctrl built from the same asset as the given one.
        /// </summary>
        public static CtrlBase Clone(CtrlBase ctrl)
        {
            if (ctrl == null)
            {
                return null;
            }
            return ctrl.OnCtrlClone();
        }

        protected virtual void OnCtrlInitiate(params object[] args)
        {
        }

        protected virtual void OnCtrlDestroy()
        {
        }

        protected virtual CtrlBase OnCtrlClone()
        {
            GameObject copy = (GameObject)Object.Instantiate(gameObject);
            return copy.GetComponent<CtrlBase>();
        }

        protected virtual string ToCtrlName()
        {
            return GetType().Name;
        }

        public override string ToString()
        {
            return ToCtrlName();
        }

        private void OnDestroy()
        {
            CallCtrlDestroy();
        }

        private void CallCtrlDestroy()
        {
            if (_destroyed || !_initiated)
            {
                return;
            }
            _destroyed = true;
            OnCtrlDestroy();
        }
    }
}
