/*
 * Runs a photo scene. On start it adds three sub-scenes, starts preloading every sub-scene at
 * once, and loads the gallery BGM, the sound effects and "Panel_photo" through a
 * CoroutineAggregator. After loading, it wires twelve PanelPhoto events to handlers that mostly
 * forward to RoleCamera, shows the panel and the title, and deactivates the role camera object
 * until the InitCamera event arrives. Sub-scene enable and disable callbacks hide or restore the
 * photo panel and the title, and destroying the scene releases the full and half atlases through
 * AssetsManager.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Core.Audio;
using Game.Core.Asset;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Gui.Panel;
using Game.Project.Player;
using TitanUtil;
using UnityEngine;
using Game.Project.Manager;

namespace Game.Scene
{
    public sealed class ScenePhoto : SceneBase
    {
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        private GameObject _guiRoot = null;
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        public Transform _centerAnchor = null;
        [SerializeField, TitanSerializer.AutoNaming(TitanSerializer.Rename.UPPER_UNDERLINE_FIELD)]
        private GameObject _roleCameraObj = null;

        private AudioCtrl _audioBgmController = null;
        private AudioCtrl _audioSoundController = null;
        private AudioCtrl _voiceController = null;
        /// <summary>
        /// These are set from the InitCamera event parameters and passed to
        /// RoleCamera.EnableCamera.
        /// </summary>
        private int roleId;
        private int clothesId;
        private int photoId;

        private PanelPhoto photo;
        private RoleCamera roleCamera;

        private List<string> _hidePanelSubSceneList;
        /// <summary>當子場景切換時, 若子場景在HidePanelSubSceneList中, 則photo panel隱藏, 反之photo panel顯示 </summary>
        private List<string> HidePanelSubSceneList
        {
            get
            {
                if(_hidePanelSubSceneList == null)
                {
                    _hidePanelSubSceneList = new List<string>(HidePanelSubScenes);
                }
                return _hidePanelSubSceneList;
            }
        }
        /// <summary>
        /// Sub-scenes listed here hide the photo panel and the title when enabled. Matching is
        /// exact and case-sensitive.
        /// </summary>
        private string[] HidePanelSubScenes = new string[]
        {
            "config",
            "mission",
            "events",
        };

        protected override void OnSceneAwake()
        {
            SingletonBase<LockManager>.Instance.AddCameraByScene(this);
        }

        protected override void OnSceneStart()
        {
            // Sub-scenes must be added before PreloadSubScene runs, or the child search will not
            // find them.
            AddSubScenes();
            PreloadSubScene();
            this.StartCoroutine(this.LoadAssets());
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
        }

        protected override void OnSceneDisabled()
        {
            // The title is hidden only if it is currently active.
            if(SingletonBase<SceneGlobal>.Instance.PanelTitle.IsActive)
            {
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
            }
        }

        protected override void OnSceneDestroy()
        {
            //清除full_mm_atlas
            SingletonBase<AssetsManager>.Instance.ReleaseFullMMAtlas();
            //清除half_mm_atlas
            string mmAtlasName = GameFunc.GetNowMMAtlasName();
            // The half atlas is released by the name GameFunc reports at destroy time.
            SingletonBase<AssetsManager>.Instance.ReleaseHalfMMAtlas(mmAtlasName);
        }

        protected override void OnScenePreload()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnSceneTakeArgsFromLastScene(object[] args)
        {
            // Arguments from the previous scene are accepted but not used.
            if(args == null || args.Length == 0)
            {
                return;
            }
        }

        protected override void OnSubSceneEnabled(string subSceneName)
        {
            //載入場景時的Enable不動作
            if(Progress < 1f)
            {
                // Ignores enables that happen while loading is in progress. Progress reaches 1
                // only after LoadAssets has copied the aggregator's final value.
                return;
            }
            // photo stays null until LoadAssets has fetched the panel.
            if(HidePanelSubSceneList.Contains(subSceneName) && photo != null)
            {
                photo.SetActive(false);
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
            }

        }

        protected override void OnSubSceneDisabled(string subSceneName)
        {
            //遊戲結束關閉時, 需要的參考會先Destroy
            if(!Application.isPlaying)
            {
                return;
            }
            // Restores the panel only when no sub-scene is open. The IsActive check avoids calling
            // Show on the title a second time.
            if(curSubScene == null)
            {
                if(photo != null && !photo.IsActive)
                {
                    photo.SetActive(true);
                    SingletonBase<SceneGlobal>.Instance.PanelTitle.Show();
                }
            }
        }

        //---------------------------------------------------------------------------
        //---
        //---private method.
        //---
        //---------------------------------------------------------------------------
        private IEnumerator LoadAssets()
        {
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(this.LoadAudioBgm());
            aggregator.AddCoroutine(this.LoadAudioSound());
            // The panel load is handed to the aggregator directly, with no wrapper coroutine, so
            // no error check follows it here.
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("Panel_photo", _centerAnchor));

            var coroutineAggregatorInit = aggregator.ExecuteAll();
            while(coroutineAggregatorInit.MoveNext())
            {
                Progress = aggregator.Progress;
                yield return null;
            }
            Progress = aggregator.Progress;

            // Fetched only after the aggregator finishes, so none of the event handlers below can
            // fire before loading completes.
            photo = SingletonBase<PanelManager>.Instance.GetPanel("Panel_photo") as PanelPhoto;
            photo.Event.AddListener(PanelPhotoEvent.EventType.InitCamera, SwitchToCamera);
            photo.Event.AddListener(PanelPhotoEvent.EventType.ZoomIn, SwitchToZoomIn);
            photo.Event.AddListener(PanelPhotoEvent.EventType.ZoomOut, SwitchToZoomOut);
            photo.Event.AddListener(PanelPhotoEvent.EventType.TurnRight, SwitchToTurnRight);
            photo.Event.AddListener(PanelPhotoEvent.EventType.TurnLeft, SwitchToTurnLeft);
            photo.Event.AddListener(PanelPhotoEvent.EventType.CameraChange, SwitchToCameraChange);
            photo.Event.AddListener(PanelPhotoEvent.EventType.TakePic, SwitchToTakePic);
            photo.Event.AddListener(PanelPhotoEvent.EventType.RoleNext, SwitchToRoleNext);
            photo.Event.AddListener(PanelPhotoEvent.EventType.RolePevious, SwitchToRolePevious);
            photo.Event.AddListener(PanelPhotoEvent.EventType.CameraBack, SwitchToCameraBack);
            photo.Event.AddListener(PanelPhotoEvent.EventType.Share, SwitchToShare);
            photo.Event.AddListener(PanelPhotoEvent.EventType.Album, SwitchToAlbum);
            photo.SetActive(true);
            SingletonBase<SceneGlobal>.Instance.PanelTitle.Show();

            // RoleCamera lives on the child "CameraRender". Its object is deactivated until
            // SwitchToCamera turns it back on.
            roleCamera = _roleCameraObj.transform.Find("CameraRender").GetComponent<RoleCamera>();
            _roleCameraObj.gameObject.SetActive(false);
        }

        private IEnumerator LoadAudioBgm()
        {
            Core.Audio.AudioBuilder builder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Bgm);
            builder.AddClipToBuild("gallery");
            Core.Audio.BuildAudioRequest req = builder.Build();
            while(!req.IsDone)
            {
                yield return null;
            }

            if(req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorLevel.ERROR_ZERO, req.Error.Message);
            }
            else
            {
                _audioBgmController = req.AudioCtrl;
                _audioBgmController.Play("gallery");
                _audioBgmController.GetComponent<AudioSource>().playOnAwake = true;
                _audioBgmController.Loop = true;
            }
        }
        private IEnumerator LoadAudioSound()
        {
            Core.Audio.AudioBuilder builder = new Core.Audio.AudioBuilder(Core.Audio.AudioType.Sfx);
            builder.AddClipToBuild("sys_info_bell");
            builder.AddClipToBuild("sys_ui");
            builder.AddClipToBuild("sys_getreward");
            builder.AddClipToBuild("sys_wrong");
            builder.AddClipToBuild("game_click");
            Core.Audio.BuildAudioRequest req = builder.Build();
            while(!req.IsDone)
            {
                yield return null;
            }

            if(req.AudioException != null)
            {
                SingletonBase<SceneGlobal>.Instance.ErrorHandle(ErrorLevel.ERROR_ZERO, req.Error.Message);
            }
            else
            {
                _audioSoundController = req.AudioCtrl;
                _audioSoundController.GetComponent<AudioSource>().playOnAwake = true;
            }
        }

        /// <summary>
        /// 加入子場景
        /// </summary>
        private void AddSubScenes()
        {
            AddNewSubScene<SubSceneConfig>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneMission>()._anchorCenter = _centerAnchor;
            AddNewSubScene<SubSceneEvents>()._anchorCenter = _centerAnchor;
        }

        /// <summary>
        /// 預先載入子場景
        /// </summary>
        private void PreloadSubScene()
        {
            // Calls Preload on every sub-scene in one pass and does not wait for any of them,
            // unlike the lobby's three-coroutine queue. GetComponentsInChildren also skips
            // inactive children by default.
            SceneBase[] childScenes = GetComponentsInChildren<SceneBase>();
            for(int i = 0; i < childScenes.Length; ++i)
                if(childScenes[i].SceneType == SceneType.Sub)
                    childScenes[i].Preload();
        }

        /// <summary>
        /// PanelPhoto觸發SceneRole換裝操作，該Event執行
        /// </summary>
        /// <param name="e"></param>
        private void SwitchToCamera(PanelPhotoEvent e)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            // paramsList[0..2] hold the role, clothes and photo ids. Convert.ToInt16 throws if a
            // value does not fit in a short (for example, 40000 raises OverflowException) or
            // cannot be converted.
            roleId = System.Convert.ToInt16(e.paramsList[0]);
            clothesId = System.Convert.ToInt16(e.paramsList[1]);
            photoId = System.Convert.ToInt16(e.paramsList[2]);
            // The camera object is activated before EnableCamera starts. The coroutine runs on
            // this scene, not on the camera object.
            _roleCameraObj.gameObject.SetActive(true);
            StartCoroutine(roleCamera.EnableCamera(roleId, clothesId, photo, photoId));
        }

        private void SwitchToZoomIn(PanelPhotoEvent e)
        {
            roleCamera.RoleZoomInOnClick();
        }

        private void SwitchToZoomOut(PanelPhotoEvent e)
        {
            roleCamera.RoleZoomOutOnClick();
        }

        private void SwitchToTurnRight(PanelPhotoEvent e)
        {
            roleCamera.RoleTurnRightOnClick();
        }

        private void SwitchToTurnLeft(PanelPhotoEvent e)
        {
            roleCamera.RoleTurnLeftOnClick();
        }

        private void SwitchToCameraChange(PanelPhotoEvent e)
        {
            roleCamera.CameraChangeOnClick();
        }

        private void SwitchToTakePic(PanelPhotoEvent e)
        {
            roleCamera.TakePicOnClick(photo);
        }

        private void SwitchToRoleNext(PanelPhotoEvent e)
        {
            roleCamera.RoleNextOnClick();
        }

        private void SwitchToRolePevious(PanelPhotoEvent e)
        {
            roleCamera.RolePeviousOnClick();
        }

        private void SwitchToCameraBack(PanelPhotoEvent e)
        {
            roleCamera.BackOnClick();
            // The object is deactivated after BackOnClick returns, which hides the camera until
            // the next InitCamera event.
            _roleCameraObj.gameObject.SetActive(false);
        }

        private void SwitchToShare(PanelPhotoEvent e)
        {
            roleCamera.ShareOnClick();
        }

        private void SwitchToAlbum(PanelPhotoEvent e)
        {
            roleCamera.AlbumOnClick();
        }

        /// <summary>
        /// 取出專案的UIRoot高度
        /// </summary>
        /// <returns></returns>
        public int UIRootHeight()
        {
            // Reads the designer-set manualHeight of the UIRoot on _guiRoot, not the current
            // screen height.
            UIRoot uiRoot = _guiRoot.GetComponent<UIRoot>();

            return uiRoot.manualHeight;
        }

        /// <summary>
        /// 取出專案UIRoot寬度
        /// </summary>
        /// <returns></returns>
        public int UIRootWidth()
        {
            UIRoot uiRoot = _guiRoot.GetComponent<UIRoot>();

            return uiRoot.manualWidth;
        }

        public void PlaySound(string soundName)
        {
            // Null until LoadAudioSound succeeds, and it stays null if the build failed.
            if(_audioSoundController == null)
            {
                Log.Warn("AudioSoundController is null! file={0}", soundName);
                return;
            }

            _audioSoundController.Play(soundName);
        }
    }
}
