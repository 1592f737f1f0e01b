/*
 * Drives the photo camera screen, which exists as two parallel layouts, one for landscape and one
 * for portrait. Each layout holds the same set of camera-control buttons, photo-review buttons, a
 * back button and a logo. Start routes every button in both layouts to one click handler. That
 * handler plays a click sound, turns the pressed button into an integer code from 0 to 10 and
 * passes it to the callback set through SetBtnCb. Each public display method switches on exactly
 * one layout root and then picks which sections inside it are visible, so the caller gives the
 * orientation on every call.
 */
namespace Game.Gui.Component {
    using System;
    using UnityEngine;

    public class UiPhotoCamera : MonoBehaviour {
        /// <summary>
        /// Both layouts are filled in the inspector, and matching buttons in the two layouts yield
        /// the same code, so the receiver never needs to know which orientation was pressed.
        /// </summary>
        [SerializeField]
        private CameraUI _landscapeObj;

        [SerializeField]
        private CameraUI _portraitObj;

        /// <summary>
        /// Receives the button code from OnBtnClick, which invokes it directly, so SetBtnCb must be
        /// called before any button can be clicked.
        /// </summary>
        private Action<int> _btnCb;

        private void Start() {
            // onClick is assigned with =, so any earlier handler on that listener is replaced
            // rather than added to; all eleven landscape buttons share OnBtnClick, which tells
            // them apart by their GameObject.
            _landscapeObj.cameraObj.zoomIn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.cameraObj.zoomOut.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.cameraObj.turnRight.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.cameraObj.turnLeft.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.cameraObj.cameraChange.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.cameraObj.takePic.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.cameraObj.next.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.cameraObj.previous.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.pictureObj.share.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.pictureObj.album.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _landscapeObj.back.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;

            // The portrait layout is wired the same way as the landscape one, so switching
            // orientation needs no rewiring.
            _portraitObj.cameraObj.zoomIn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.cameraObj.zoomOut.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.cameraObj.turnRight.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.cameraObj.turnLeft.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.cameraObj.cameraChange.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.cameraObj.takePic.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.cameraObj.next.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.cameraObj.previous.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.pictureObj.share.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.pictureObj.album.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _portraitObj.back.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
        }

        /// <summary>
        /// Replaces any earlier callback, so only one receiver gets the button codes at a time.
        /// </summary>
        public void SetBtnCb(Action<int> btncb) {
            _btnCb = btncb;
        }

        /// <summary>
        /// Camera mode shows the chosen layout with its camera controls and logo, and hides its
        /// photo panel and the other layout. The back button is not touched here, so it keeps
        /// whatever state CloseCameraAllUI or ActivePhotoUI left it in.
        /// </summary>
        public void ActiveCameraUI(bool isLandscape) {
            if (isLandscape) {
                // On each branch the other layout's root is switched off, so after the call only
                // the requested orientation's root is active.
                _portraitObj.gameObj.SetActive(false);
                _landscapeObj.gameObj.SetActive(true);
                _landscapeObj.cameraObj.obj.SetActive(true);
                _landscapeObj.pictureObj.obj.SetActive(false);
                _landscapeObj.logo.gameObject.SetActive(true);
            }
            else {
                _landscapeObj.gameObj.SetActive(false);
                _portraitObj.gameObj.SetActive(true);
                _portraitObj.cameraObj.obj.SetActive(true);
                _portraitObj.pictureObj.obj.SetActive(false);
                _portraitObj.logo.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Hides every control of the chosen layout, back button included, and leaves only its root
        /// and logo visible. Controls come back only through ActiveCameraUI or ActivePhotoUI.
        /// </summary>
        public void CloseCameraAllUI(bool isLandscape) {
            if (isLandscape) {
                _portraitObj.gameObj.SetActive(false);
                _landscapeObj.gameObj.SetActive(true);
                _landscapeObj.back.gameObject.SetActive(false);
                _landscapeObj.cameraObj.obj.SetActive(false);
                _landscapeObj.pictureObj.obj.SetActive(false);
                _landscapeObj.logo.gameObject.SetActive(true);
            }
            else {
                _landscapeObj.gameObj.SetActive(false);
                _portraitObj.gameObj.SetActive(true);
                _portraitObj.back.gameObject.SetActive(false);
                _portraitObj.cameraObj.obj.SetActive(false);
                _portraitObj.pictureObj.obj.SetActive(false);
                _portraitObj.logo.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Review mode shows the back button and the photo panel with its share and album buttons,
        /// and hides the camera controls and the logo, the reverse of ActiveCameraUI's section
        /// choice.
        /// </summary>
        public void ActivePhotoUI(bool isLandscape) {
            if (isLandscape) {
                _portraitObj.gameObj.SetActive(false);
                _landscapeObj.gameObj.SetActive(true);
                _landscapeObj.back.gameObject.SetActive(true);
                _landscapeObj.cameraObj.obj.SetActive(false);
                _landscapeObj.logo.gameObject.SetActive(false);
                _landscapeObj.pictureObj.obj.SetActive(true);
            }
            else {
                _landscapeObj.gameObj.SetActive(false);
                _portraitObj.gameObj.SetActive(true);
                _portraitObj.back.gameObject.SetActive(true);
                _portraitObj.cameraObj.obj.SetActive(false);
                _portraitObj.logo.gameObject.SetActive(false);
                _portraitObj.pictureObj.obj.SetActive(true);
            }
        }

        /// <summary>
        /// Plays the click sound for any object, then tests the object against each pair of
        /// landscape and portrait buttons in turn, and the first match decides the code. The codes
        /// follow this order: zoomIn 0, zoomOut 1, turnRight 2, turnLeft 3, cameraChange 4, takePic
        /// 5, next 6, previous 7, share 8, album 9, back 10. So the portrait share button sends 8,
        /// the same as the landscape one, and an object matching no button makes no callback.
        /// </summary>
        private void OnBtnClick(GameObject obj) {
            Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
            if (obj == _landscapeObj.cameraObj.zoomIn.gameObject || obj == _portraitObj.cameraObj.zoomIn.gameObject) {
                _btnCb.Invoke(0);
            }
            else if (obj == _landscapeObj.cameraObj.zoomOut.gameObject || obj == _portraitObj.cameraObj.zoomOut.gameObject) {
                _btnCb.Invoke(1);
            }
            else if (obj == _landscapeObj.cameraObj.turnRight.gameObject || obj == _portraitObj.cameraObj.turnRight.gameObject) {
                _btnCb.Invoke(2);
            }
            else if (obj == _landscapeObj.cameraObj.turnLeft.gameObject || obj == _portraitObj.cameraObj.turnLeft.gameObject) {
                _btnCb.Invoke(3);
            }
            else if (obj == _landscapeObj.cameraObj.cameraChange.gameObject || obj == _portraitObj.cameraObj.cameraChange.gameObject) {
                _btnCb.Invoke(4);
            }
            else if (obj == _landscapeObj.cameraObj.takePic.gameObject || obj == _portraitObj.cameraObj.takePic.gameObject) {
                _btnCb.Invoke(5);
            }
            else if (obj == _landscapeObj.cameraObj.next.gameObject || obj == _portraitObj.cameraObj.next.gameObject) {
                _btnCb.Invoke(6);
            }
            else if (obj == _landscapeObj.cameraObj.previous.gameObject || obj == _portraitObj.cameraObj.previous.gameObject) {
                _btnCb.Invoke(7);
            }
            else if (obj == _landscapeObj.pictureObj.share.gameObject || obj == _portraitObj.pictureObj.share.gameObject) {
                _btnCb.Invoke(8);
            }
            else if (obj == _landscapeObj.pictureObj.album.gameObject || obj == _portraitObj.pictureObj.album.gameObject) {
                _btnCb.Invoke(9);
            }
            else if (obj == _landscapeObj.back.gameObject || obj == _portraitObj.back.gameObject) {
                _btnCb.Invoke(10);
            }
        }

        /// <summary>
        /// Serializable so Unity can show and fill this nested layout description in the inspector
        /// for each of the two layout fields; it holds only references and no logic.
        /// </summary>
        [Serializable]
        private class CameraUI {
            /// <summary>
            /// Root of the whole layout; the three display methods switch orientation by toggling
            /// this object.
            /// </summary>
            [SerializeField]
            public GameObject gameObj;

            [SerializeField]
            public CameraObj cameraObj;

            [SerializeField]
            public PictureObj pictureObj;

            [SerializeField]
            public UIButton back;

            [SerializeField]
            public UISprite logo;

            /// <summary>
            /// Controls shown in camera mode; obj is the parent the display methods toggle to show
            /// or hide them all at once, while OnBtnClick still compares each button on its own.
            /// </summary>
            [Serializable]
            public class CameraObj {
                [SerializeField]
                public GameObject obj;

                [SerializeField]
                public UIButton zoomIn;

                [SerializeField]
                public UIButton zoomOut;

                [SerializeField]
                public UIButton turnRight;

                [SerializeField]
                public UIButton turnLeft;

                [SerializeField]
                public UIButton cameraChange;

                [SerializeField]
                public UIButton takePic;

                [SerializeField]
                public UIButton next;

                [SerializeField]
                public UIButton previous;
            }

            /// <summary>
            /// Controls shown in review mode, toggled as a group through obj.
            /// </summary>
            [Serializable]
            public class PictureObj {
                [SerializeField]
                public GameObject obj;

                [SerializeField]
                public UIButton share;

                [SerializeField]
                public UIButton album;
            }
        }
    }
}
