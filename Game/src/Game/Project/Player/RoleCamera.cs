/*
 * Drives a photo mode in which a character sprite is posed over a live device camera feed and the
 * screen is then captured as a picture. EnableCamera, run as a coroutine, gets webcam permission,
 * starts the feed on this object's renderer and sets _cameraMode, which lets Update drag the
 * sprite and keep the feed aligned with the reported video rotation. While in that mode the button
 * handlers zoom, turn, page through sprites 1 to 6 or switch camera. TakePicOnClick leaves the
 * mode and starts the capture coroutine, which writes a PNG, shows it on _displayRoot and gives
 * the panel its photo UI; BackOnClick stops the feed and restores the transforms and orthographic
 * size saved earlier.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Game.Form;
using Game.Form.Table;
using Game.Form.Row;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Core.Extension;
using Game.Core.Gui;
using Game.Core.Gui.Component;
using Game.Gui.Panel;

namespace Game.Project.Player {
    public class RoleCamera : MonoBehaviour {
        [SerializeField]
        private Transform _modelPos;

        [SerializeField]
        private Camera _camera;

        [SerializeField]
        private GameObject _background;

        [SerializeField]
        private GameObject _backgroundDeco;

        [SerializeField]
        private GameObject _displayRoot;

        [SerializeField]
        private GameObject _photoDisplay;

        [SerializeField]
        private Mesh renderMesh;

        [SerializeField]
        private Shader _cameraFix;

        /// <summary>
        /// Fraction added or removed per zoom step; at 0.1 each zoom-in multiplies the scale by 1.1
        /// and each zoom-out by 0.9.
        /// </summary>
        [SerializeField]
        private float _modelScaleSize = 0.1f;

        /// <summary>
        /// Degrees about the z axis applied per turn button press.
        /// </summary>
        [SerializeField]
        private float _modelRotate = 20f;

        private PanelPhoto _photo;
        private RoleClothesDesignTable _roleClothesTable;
        private WebCamTexture renderCam;
        private WebCamDevice[] _camDevices;
        /// <summary>
        /// Captured in Awake so OnEnable can put the camera back where it started.
        /// </summary>
        private Vector3 _oriCameraPos;
        /// <summary>
        /// Starting position and scale of the sprite holder, restored when camera mode starts and
        /// on Back.
        /// </summary>
        private Vector3 _oriModelPos;
        private Vector3 _oriModelScale;
        /// <summary>
        /// _oriPos and _offset hold the touch-down world point and its distance from the sprite, so
        /// a drag moves the sprite without snapping its centre to the finger.
        /// </summary>
        private Vector3 _oriPos;
        private Vector3 _offset;
        private bool _moveModel;
        private bool _gotPermission;
        /// <summary>
        /// Set only after EnableCamera has created and started renderCam, and cleared by
        /// TakePicOnClick and BackOnClick; Update handles input and rotates the feed only while it
        /// is set, so renderCam exists whenever Update reads it.
        /// </summary>
        private bool _cameraMode;
        private float _oriBackgroundX;
        /// <summary>
        /// Path of the last saved screenshot; the share and album intents build their file URI from
        /// it, so they depend on a capture having run first.
        /// </summary>
        private string _filePath = string.Empty;
        private ScreenOrientation _orientation;
        /// <summary>
        /// Rotation of this object at Awake; the video rotation angle is applied on top of it, and
        /// Back resets to it.
        /// </summary>
        private Quaternion baseRotation;
        private UISprite _bg;
        private int roleId;
        private int clothesId;
        private int photoId;
        /// <summary>
        /// Orthographic size saved just before the captured photo is shown at size 1, and put back
        /// by BackOnClick.
        /// </summary>
        private float _tempOrthoSize = 1.0f;
        private bool isLandscape = true;

        /// <summary>
        /// Reads the child sprite and the starting transforms once, before any other method moves
        /// them; the lookup expects _background to have a child named bgSp.
        /// </summary>
        void Awake() {
            _bg = _background.transform.Find("bgSp").GetComponent<UISprite>();
            _oriBackgroundX = _background.transform.position.x;

            if (_camera != null) {
                _oriCameraPos = _camera.transform.position;
            }

            if (_modelPos != null) {
                _oriModelPos = _modelPos.transform.position;
                _oriModelScale = _modelPos.transform.localScale;
            }

            baseRotation = transform.rotation;
            isLandscape = true;
        }

        void Update() {
            if (_cameraMode) {
                Vector3 touchPos;

                // On touch-down the touch is projected at depth 1 in front of the camera and its
                // offset from the sprite is stored; touching 0.3 units right of the sprite centre
                // keeps the sprite 0.3 units left of the finger for the whole drag.
                if (GameInputHelper.IsTouchDown(0)) {
                    touchPos = GameInputHelper.GetScreenPosition(0);
                    touchPos.z = 1.0f;
                    _oriPos = _camera.ScreenToWorldPoint(touchPos);
                    _offset = _oriPos - _modelPos.transform.position;
                    _moveModel = true;
                }

                if (GameInputHelper.IsTouchUp(0)) {
                    if (_moveModel) {
                        _moveModel = false;
                    }
                }

                if (GameInputHelper.IsKeepingTouch(0)) {
                    if (_moveModel) {
                        touchPos = GameInputHelper.GetScreenPosition(0);
                        touchPos.z = 1.0f;
                        Vector3 nowPos = _camera.ScreenToWorldPoint(touchPos);
                        Vector3 tempPos = nowPos - _offset;
                        // Only x and y follow the finger; the sprite keeps its own depth.
                        tempPos.z = _modelPos.transform.position.z;
                        _modelPos.transform.position = tempPos;
                    }
                }

                SetUIOrientation();
                // Turns this object by the angle the webcam reports for its frames, recomputed
                // every frame from baseRotation so the angle never accumulates.
                transform.rotation = baseRotation * Quaternion.AngleAxis(renderCam.videoRotationAngle, Vector3.up);
            }

            // Parallax for the background: it shifts by 0.01 times the gyro's y rotation rate each
            // frame, clamped to 0.2 either side of its Awake x; at a rate of 5 it moves 0.05 per
            // frame and reaches the limit after four frames.
            if (_background.activeSelf) {
                Vector3 testX = _background.transform.position + new Vector3(Input.gyro.rotationRate.y * 0.01f, 0, 0);
                testX.x = Mathf.Clamp(testX.x, _oriBackgroundX - 0.2f, _oriBackgroundX + 0.2f);
                _background.transform.position = testX;
            }
        }

        /// <summary>
        /// Each enable returns the camera to its saved position with orthographic size 1, so the
        /// view is 2 world units high.
        /// </summary>
        void OnEnable() {
            _orientation = Screen.orientation;
            _camera.transform.position = _oriCameraPos;
            _camera.orthographicSize = 1.0f;
        }

        /// <summary>
        /// Creates a Java object from the player activity and the file path through Unity's Java
        /// bridge; any exception is logged and swallowed, so a failure here does not stop the
        /// capture coroutine that calls it.
        /// </summary>
        private void Refresh(string filename) {
            try {
                AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject javaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject scanner = new AndroidJavaObject("MediaScanUtility.MediaScanUtility", javaObject, filename);
            }
            catch (System.Exception e) {
                TitanUtil.Log.Warn("message error : {0}", e.Message);
            }
        }

        /// <summary>
        /// Allows both portrait orientations while the camera is live so the UI can follow the
        /// device.
        /// </summary>
        private void EnableRotatePortrait() {
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
        }

        /// <summary>
        /// Disallows portrait again; if the screen is portrait at that moment it is first forced to
        /// landscape left, then automatic rotation is restored, now limited to the orientations
        /// still enabled.
        /// </summary>
        private void DisableRotatePortrait() {
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            var orientaion = Screen.orientation;
            if (orientaion == ScreenOrientation.Portrait || orientaion == ScreenOrientation.PortraitUpsideDown) {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }

            Screen.orientation = ScreenOrientation.AutoRotation;
        }

        /// <summary>
        /// Reads the current orientation and tells the panel which camera UI layout to show;
        /// orientations other than the four listed leave isLandscape as it was.
        /// </summary>
        private void SetUIOrientation() {
            if (!_cameraMode) {
                return;
            }

            _orientation = Screen.orientation;

            switch (_orientation) {
                case ScreenOrientation.LandscapeLeft:
                case ScreenOrientation.LandscapeRight:
                    isLandscape = true;
                    if (_photo != null) {
                        _photo.ActiveCameraUI(isLandscape);
                    }
                    break;
                case ScreenOrientation.Portrait:
                case ScreenOrientation.PortraitUpsideDown:
                    isLandscape = false;
                    if (_photo != null) {
                        _photo.ActiveCameraUI(isLandscape);
                    }
                    break;
            }
        }

        /// <summary>
        /// Coroutine that waits for the user's webcam answer before checking devices. With no
        /// device or no permission it logs and stops, leaving camera mode off and the scene
        /// unchanged. Otherwise it opens the first device at screen resolution, binds it to this
        /// object's material and only then sets the mode flag and stores the ids used by the sprite
        /// and paging handlers.
        /// </summary>
        public IEnumerator EnableCamera(int roleId, int clothesId, PanelPhoto photo, int photoId) {
            yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
            if (Application.HasUserAuthorization(UserAuthorization.WebCam)) {
                _gotPermission = true;
            }
            else {
                _gotPermission = false;
            }

            _camDevices = WebCamTexture.devices;
            if (_camDevices.Length > 0 && _gotPermission) {
                renderCam = new WebCamTexture(WebCamTexture.devices[0].name, Screen.width, Screen.height);
                renderMesh = new Mesh();
                renderMesh.vertices = new Vector3[] {
                    new Vector3(-1, -1, 0),
                    new Vector3(1, -1, 0),
                    new Vector3(-1, 1, 0),
                    new Vector3(1, 1, 0)
                };
                renderMesh.uv = new Vector2[] {
                    new Vector2(0, 0),
                    new Vector2(1, 0),
                    new Vector2(0, 1),
                    new Vector2(1, 1)
                };

                // Set the texture of the GameObject this script is attached to to the cameraTexture.
                GetComponent<Renderer>().material.mainTexture = renderCam;

                // Start the camera.
                renderCam.Play();
            }
            else {
                TitanUtil.Log.Warn("No Camera devices.");
            }

            if (_camDevices.Length == 0 || !_gotPermission) {
                TitanUtil.Log.Warn("No Camera devices.");
                yield break;
            }

            _cameraMode = true;
            this.roleId = roleId;
            this.clothesId = clothesId;
            this._photo = photo;
            this.photoId = photoId;
            // SetPhotoSprite reads roleId and clothesId, so they have to be stored just above
            // before this call.
            SetPhotoSprite(photoId);
            photo.ActiveCameraUI(isLandscape);

            // Hides the background sprite and decoration so the live feed shows behind the
            // character.
            _bg.gameObject.SetActive(false);
            _backgroundDeco.SetActive(false);
            EnableRotatePortrait();
            _camera.orthographicSize = 1.0f;

            _modelPos.transform.position = _oriModelPos;
            _modelPos.transform.localScale = _oriModelScale;

            // Long side over short side, so the value is the same in either orientation; 1920x1080
            // gives 1.78, and the display quad becomes 3.56 by 2 units, which fills the
            // 2-unit-high view of orthographic size 1 in landscape.
            float ratio;
            if (Screen.width > Screen.height) {
                ratio = (float)Screen.width / (float)Screen.height;
            }
            else {
                ratio = (float)Screen.height / (float)Screen.width;
            }

            _photoDisplay.transform.localScale = new Vector3(ratio * 2, 2, 1);

            _displayRoot.gameObject.SetActive(false);
        }

        /// <summary>
        /// Capture coroutine. Waiting for the end of the frame is needed because ReadPixels copies
        /// the current render target, which holds the finished frame only after rendering
        /// completes. The file name carries the time to the second, so two captures within one
        /// second use the same path.
        /// </summary>
        IEnumerator ScreenShotAndSavePicture(PanelPhoto photo) {
            yield return new WaitForEndOfFrame();

            Texture2D myTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            myTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
            myTexture.Apply();

            System.String fileName = String.Format ("image_{0}.png", DateTime.Now.ToString("yyyy_MM_dd HH-mm-ss"));
            _filePath = System.IO.Path.Combine (Application.persistentDataPath, fileName);
            try {
                System.IO.File.WriteAllBytes(_filePath, myTexture.EncodeToPNG());
                EtceteraAndroid.saveImageToGallery(_filePath, "ZENROTOR_PICTURE");
            }
            catch (System.Exception e) {
                // If writing or the gallery copy throws, the camera UI is brought back and the
                // coroutine ends before anything is displayed.
                TitanUtil.Log.Warn("System IO Write to  Error ! :" + e.Message);
                photo.ActiveCameraUI(isLandscape);
                yield break;
            }

            Refresh(_filePath);
            // The current size is kept for BackOnClick, then reset to 1 so the display quad sized
            // in EnableCamera fills the view.
            _tempOrthoSize = _camera.orthographicSize;
            _camera.orthographicSize = 1.0f;
            _photoDisplay.GetComponent<Renderer>().material.mainTexture = myTexture;
            _displayRoot.gameObject.SetActive(true);

            // The feed is stopped only after the still has been read from the screen.
            if (_camDevices.Length > 0) {
                if (renderCam.isPlaying) {
                    renderCam.Stop();
                }
            }

            _bg.gameObject.SetActive(true);
            photo.ActivePhotoUI(isLandscape);
            // Hands the panel the sprite index that was on screen when the picture was taken.
            photo.PhotoId = photoId;
        }

        /// <summary>
        /// Sends an Android share intent whose stream extra is a file URI built from _filePath,
        /// started from the player activity.
        /// </summary>
        void SharePhoto() {
            //create intent object
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            //set action to intent Object
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            //Create URI object for image file.
            AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse","file://" + _filePath);

            //Attach the URI to our intent
            intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);

            //Set image to jpeg.
            intentObject.Call<AndroidJavaObject>("setType","image/jpeg");

            //Get current activity so can launch intent.
            AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
            currentActivity.Call ("startActivity", intentObject);
        }

        /// <summary>
        /// Builds the same intent as SharePhoto, but with the view action.
        /// </summary>
        void ViewPhoto() {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
            AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse","file://" + _filePath);
            intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType","image/jpeg");
            AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        /// <summary>
        /// Loads sprite number index from the atlas of the current role and outfit, then sizes it
        /// by the photo type from the clothes table; role 3, clothes 2, index 5 uses atlas
        /// MM_full_3_2 and sprite MM_full_3_2_5, and looks up table key 302.
        /// </summary>
        public void SetPhotoSprite(int index) {
            UISprite photoSprite = _modelPos.transform.Find("Sprite").GetAddComponent<UISprite>();
            AssignAtlasCtrl asset = photoSprite.gameObject.GetAddComponent<AssignAtlasCtrl>();
            AssignAtlasData data = new AssignAtlasData();

            data.path = GuiPathDefine.CHARACTERFULLROOT;
            data.atlasName = string.Format("MM_full_{0}_{1}", roleId, clothesId);
            data.spriteName = string.Format("MM_full_{0}_{1}_{2}", roleId, clothesId, index);
            asset.SetAtlas(data);

            // Clears any z rotation left by the turn buttons or a previous type 2 photo, so only
            // type 2 ends up rotated.
            if (_modelPos.transform.localRotation.z != 0) {
                _modelPos.transform.localRotation = Quaternion.AngleAxis(0, Vector3.forward);
            }

            photoSprite.depth = 2;
            int clothes_id = roleId * 100 + clothesId;
            var type = GetPhotoType(index, clothes_id);

            // Type 3 is a 512 square; type 2 is 510 by 768 turned 90 degrees; any other value,
            // including 0 for an index outside 1 to 6, gets 340 by 512.
            switch (type) {
                case 3:
                    photoSprite.width = 512;
                    photoSprite.height = 512;
                    break;
                case 2:
                    photoSprite.width = 510;
                    photoSprite.height = 768;
                    _modelPos.transform.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
                    break;
                default:
                    photoSprite.width = 340;
                    photoSprite.height = 512;
                    break;
            }
        }

        /// <summary>
        /// Maps photo index 1 to 6 onto the matching clothes_photo column of the row for the
        /// combined key; any other index gives 0. The row is used as returned, so the key is
        /// expected to have a row in the table.
        /// </summary>
        private int GetPhotoType(int num, int clothesId) {
            int type = 0;
            _roleClothesTable = DesignTableManager.Instance.GetDesignTable<RoleClothesDesignTable>();
            RoleClothesDesignData data = _roleClothesTable.GetDesignData(clothesId);

            switch (num) {
                case 1:
                    type = data.clothes_photo1;
                    break;
                case 2:
                    type = data.clothes_photo2;
                    break;
                case 3:
                    type = data.clothes_photo3;
                    break;
                case 4:
                    type = data.clothes_photo4;
                    break;
                case 5:
                    type = data.clothes_photo5;
                    break;
                case 6:
                    type = data.clothes_photo6;
                    break;
                default:
                    type = 0;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Grows uniformly by _modelScaleSize per press, so 1.0 becomes 1.1, then 1.21. Only x is
        /// tested, and the test comes before the step, so the last step can pass 2.0: 1.95 becomes
        /// about 2.15.
        /// </summary>
        public void RoleZoomInOnClick() {
            Vector3 tempScale = _modelPos.transform.localScale;
            if (tempScale.x >= 2.0f) {
                return;
            }
            _modelPos.transform.localScale = new Vector3(tempScale.x + (tempScale.x * _modelScaleSize), tempScale.y + (tempScale.y * _modelScaleSize), tempScale.z + (tempScale.z * _modelScaleSize));
        }

        /// <summary>
        /// Shrinks by the same fraction, so at 0.1 a scale of 1.0 becomes 0.9. The 0.11 stop is
        /// checked before the step, so 0.12 can still become 0.108, and repeated presses never
        /// reach zero.
        /// </summary>
        public void RoleZoomOutOnClick() {
            Vector3 tempScale = _modelPos.transform.localScale;
            if (tempScale.x <= 0.11f) {
                return;
            }
            _modelPos.transform.localScale = new Vector3(tempScale.x - (tempScale.x * _modelScaleSize), tempScale.y - (tempScale.y * _modelScaleSize), tempScale.z - (tempScale.z * _modelScaleSize));
        }

        /// <summary>
        /// Prepends a rotation of _modelRotate degrees about z to the current local rotation, so
        /// presses accumulate; the left handler applies the negative angle.
        /// </summary>
        public void RoleTurnRightOnClick() {
            Quaternion tempRotat = _modelPos.transform.localRotation;
            _modelPos.transform.localRotation = (Quaternion.AngleAxis(_modelRotate, Vector3.forward) * tempRotat);
        }

        public void RoleTurnLeftOnClick() {
            Quaternion tempRotat = _modelPos.transform.localRotation;
            _modelPos.transform.localRotation = (Quaternion.AngleAxis(_modelRotate * -1, Vector3.forward) * tempRotat);
        }

        /// <summary>
        /// Does nothing with fewer than two devices; otherwise it alternates between the first and
        /// second device, so a third is never chosen. The new texture is opened without a requested
        /// size and has to be bound to the material again because it is a new object.
        /// </summary>
        public void CameraChangeOnClick() {
            if (_camDevices.Length < 2) {
                return;
            }
            renderCam.Stop();
            if (renderCam.deviceName == WebCamTexture.devices[0].name) {
                renderCam = new WebCamTexture(WebCamTexture.devices[1].name);
            }
            else {
                renderCam = new WebCamTexture(WebCamTexture.devices[0].name);
            }

            GetComponent<Renderer>().material.mainTexture = renderCam;
            renderCam.Play();
        }

        /// <summary>
        /// Order matters: clearing camera mode stops Update from dragging and rotating, and the
        /// camera UI is closed before the capture coroutine reads the frame.
        /// </summary>
        public void TakePicOnClick(PanelPhoto photo) {
            DisableRotatePortrait();
            _cameraMode = false;
            photo.CloseCameraUI(isLandscape);
            StartCoroutine(ScreenShotAndSavePicture(photo));
        }

        /// <summary>
        /// Cycles through sprites 1 to 6, so moving on from 6 wraps to 1.
        /// </summary>
        public void RoleNextOnClick() {
            photoId++;
            if (photoId >= 7) {
                photoId = 1;
            }

            SetPhotoSprite(photoId);
        }

        /// <summary>
        /// Moving back from 1 wraps to 6.
        /// </summary>
        public void RolePeviousOnClick() {
            photoId--;
            if (photoId <= 0) {
                photoId = 6;
            }

            SetPhotoSprite(photoId);
        }

        public void ShareOnClick() {
            SharePhoto();
        }

        public void AlbumOnClick() {
            ViewPhoto();
        }

        /// <summary>
        /// Can run whether or not the feed ever started, hence the null check; it restores the
        /// background, hides the captured photo and resets the transforms and orthographic size
        /// saved earlier.
        /// </summary>
        public void BackOnClick() {
            if (_camDevices.Length > 0 && renderCam != null) {
                if (renderCam.isPlaying) {
                    renderCam.Stop();
                }
            }

            _cameraMode = false;
            DisableRotatePortrait();
            _background.gameObject.SetActive(true);
            _bg.gameObject.SetActive(true);
            _backgroundDeco.gameObject.SetActive(true);
            _displayRoot.gameObject.SetActive(false);
            transform.rotation = baseRotation;
            _modelPos.transform.position = _oriModelPos;
            _modelPos.transform.localScale = _oriModelScale;
            _camera.orthographicSize = _tempOrthoSize;
        }
    }
}
