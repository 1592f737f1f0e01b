/*
 * Shows one of three child objects for a gift slot: unavailable, available or got. The last one
 * shown is kept in currentObj, so each setter hides it before activating its own. Stage is only
 * stored.
 */
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiEventGift : MonoBehaviour
    {
        [SerializeField]
        private GameObject _unavailable;

        [SerializeField]
        private GameObject _available;

        [SerializeField]
        private GameObject _got;

        private GameObject currentObj;

        private int _stage;

        public int Stage
        {
            get { return _stage; }
            set { _stage = value; }
        }

        /// <summary>
        /// Before any setter runs, currentObj is null, so nothing is hidden and the children keep
        /// their scene states.
        /// </summary>
        private void CloseOldObj()
        {
            if (currentObj != null)
            {
                currentObj.SetActive(false);
            }
        }

        public void SetUnavailable()
        {
            CloseOldObj();
            currentObj = _unavailable;
            _unavailable.SetActive(true);
        }

        public void SetAvailable()
        {
            CloseOldObj();
            currentObj = _available;
            _available.SetActive(true);
        }

        public void Setgot()
        {
            CloseOldObj();
            currentObj = _got;
            _got.SetActive(true);
        }
    }
}
