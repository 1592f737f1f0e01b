/*
 * Drives a role photo popup: a tweened panel holding a sideways gallery of up to six photos for
 * one role and outfit, a full-screen viewer, and buttons that report back through a callback the
 * caller supplies. InitPhotoScrollView has to run before ShowRolePhotoList, because the list fills
 * the grid items that the init step caches. ShowRolePhotoList also fetches the PanelPhoto whose
 * NowRoleId and NowClothesId the sprite, drag, centering and full-screen code read. Each photo's
 * sprite name comes from those two ids, and its size comes from a per-photo type in the clothes
 * design table. Showing and hiding lock UI input around the tween and hide or show the panel
 * title.
 */
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Form;
using Game.Core.Gui;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Row;
using Game.Form.Table;
using Game.Gui.Panel;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Scene;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiPhotoRolePhoto : MonoBehaviour
    {
        /// <summary>
        /// Played by PlayTweener: tween group 0 is the show animation and group 1 is the hide
        /// animation.
        /// </summary>
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>
        /// Marker for the centered photo; its x is set to one of six fixed positions from -125 to
        /// 125, 50 apart.
        /// </summary>
        [SerializeField]
        private GameObject _picPoint;
        [SerializeField]
        private UIButton _cameraIcon;
        [SerializeField]
        private UIButton _black_bg;

        /// <summary>
        /// Container of the full-screen viewer; Start hides it and a photo click shows it.
        /// </summary>
        [SerializeField]
        private GameObject _fullScreenObj;
        [SerializeField]
        private UISprite _fullSreenRole;
        [SerializeField] 
        private UIButton _fullSreenBtn;
       
        [SerializeField]
        private UICustomScrollView _photoScrollview;
        [SerializeField]
        private UICustomGrid _photoGrid;
        [SerializeField]
        private UICustomCenterOnChild _photoChild;

        /// <summary>
        /// Fetched in ShowRolePhotoList; the sprite, drag, centering and full-screen paths read the
        /// current role and clothes ids from it, so the list must have been shown before any of
        /// them runs.
        /// </summary>
        private PanelPhoto _panelPhoto;
        /// <summary>
        /// Every grid child, inactive ones included, collected once by InitPhotoScrollView; only
        /// the first six are ever filled.
        /// </summary>
        private UICustomScrollViewItem[] _photoScrollViewItems;
        private float picWidth;
        private float picHeight;
        /// <summary>
        /// 1-based number of the centered photo; Start and each list load reset it to 1, and
        /// centering updates it.
        /// </summary>
        private int photoId;
        public int PhotoId { get { return photoId; } }

        /// <summary>
        /// Called with 1 for the camera icon and 0 for the background; must be set through SetBtnCb
        /// before those buttons are clicked.
        /// </summary>
        private System.Action<int> _btnCb;

        /// <summary>
        /// The three buttons share OnBtnClick, which tells them apart by the clicked object; the
        /// component deactivates its own object last, so it stays hidden until ShowRolePhoto.
        /// </summary>
        private void Start()
        {
            _fullScreenObj.SetActive(false);
            _cameraIcon.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _black_bg.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _fullSreenBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            photoId = 1;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Takes locks under the "RolePhoto" key before activating and tweening in; HideRolePhoto
        /// releases the same key, so calls should come in pairs.
        /// </summary>
        public void ShowRolePhoto()
        { 
            SceneGlobal.Instance.PlaySound("sys_ui");

            LockManager.Instance.LockUI("RolePhoto", false);
            LockManager.Instance.LockSystemUI("RolePhoto");
            gameObject.SetActive(true);
            PlayTweener(true);
        }
        public void HideRolePhoto()
        {
            LockManager.Instance.UnlockUI("RolePhoto", false);
            LockManager.Instance.UnlockSystemUI("RolePhoto");
            // The object stays active until the hide tween finishes, so the out animation can be
            // seen.
            PlayTweener(false, () =>
            {
                gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Installs the drag and center callbacks and hides every item; ShowRolePhotoList later
        /// turns on at most six of them.
        /// </summary>
        public void InitPhotoScrollView()
        {
            _photoScrollViewItems = _photoGrid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _photoGrid.onDragChangeItem = PhotoGridDragChange;
            _photoChild.onCenter = PhotoOnCenter;
            foreach (var i in _photoScrollViewItems)
            {
                i.gameObject.AddMissingComponent<UIEventListener>().onClick = PhotoOnClick;
                i.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills at most six items, where item i shows photo i+1; items past the sixth keep
        /// whatever state they had.
        /// </summary>
        public void ShowRolePhotoList(int roleId, int clothesId)
        {
            UICustomScrollViewItem item = null;
            _panelPhoto = SingletonBase<PanelManager>.Instance.GetPanel("Panel_photo") as PanelPhoto;

            for (int i = 0; i < _photoScrollViewItems.Length; i++)
            {
                if (i >= 6)
                    break;
                item = _photoScrollViewItems[i];
                // SetPhotoSprite builds names and the table key from these panel fields, so they
                // must be set before that call.
                _panelPhoto.NowRoleId = roleId;
                _panelPhoto.NowClothesId = clothesId;
                SetPhotoSprite(item, i, roleId, clothesId);
                item.gameObject.SetActive(true);
            }
            // Once items are active, the grid is laid out again and the scroll reset so the view
            // starts on the first photo; photoId and the marker are reset to match index 0, whose
            // x is -125.
            _photoGrid.Reposition();
            _photoScrollview.ResetPosition();

            photoId = 1;
            _picPoint.gameObject.transform.localPosition = new Vector3(-125f, _picPoint.gameObject.transform.localPosition.y, _picPoint.gameObject.transform.localPosition.z);
        }
        
        public void SetBtnCb(System.Action<int> btnCb)
        {
            _btnCb = btnCb;
        }

        /// <summary>
        /// The role and clothes come from _panelPhoto and the photo number is index+1; for example,
        /// role 3, clothes 2, index 0 gives atlas "MM_full_3_2" and sprite "MM_full_3_2_1".
        /// </summary>
        private void SetPhotoSprite(UICustomScrollViewItem uiCustomScrollViewItem, int index, int roleId, int clothesId)
        {
            int num = index + 1;
           
            var item= uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemRolePhoto>();
            var itemSprite = item.Photo;
            GameFunc.SetAtlas(itemSprite, GuiPathDefine.CHARACTERFULLROOT, string.Format("MM_full_{0}_{1}", _panelPhoto.NowRoleId, _panelPhoto.NowClothesId), string.Format("MM_full_{0}_{1}_{2}", _panelPhoto.NowRoleId, _panelPhoto.NowClothesId, num));
            // Grid items are reused during drags, so a 90-degree turn left by an earlier type-2
            // photo is cleared first; z here is the quaternion component, positive after that
            // turn.
            if (itemSprite.gameObject.transform.localRotation.z > 0.0f)
            {
                itemSprite.gameObject.transform.localRotation = Quaternion.AngleAxis(0.0f, Vector3.forward);
            }

            // The design table key is role * 100 + clothes; for example, role 3 with clothes 2
            // gives 302.
            int clothesPhotoId = (int)(_panelPhoto.NowRoleId * 100 + _panelPhoto.NowClothesId);
            int type = GetPhotoType(num, clothesPhotoId);
            // Type 3 gets a 512 square; type 2 gets 510 by 768 turned 90 degrees about z; any
            // other value, 0 included, gets 340 by 512.
            if (type == 3)
            {
                itemSprite.width = 512;
                itemSprite.height = 512;
            }
            else if (type == 2)
            {

                itemSprite.width = 510;
                itemSprite.height = 768;
                itemSprite.gameObject.transform.localRotation = Quaternion.AngleAxis(90.0f, Vector3.forward);
            }
            else
            {
                itemSprite.width = 340;
                itemSprite.height = 512;
            }
        }

        /// <summary>
        /// Called by the grid when a drag moves an item to a new index; indexes outside 0 to 5
        /// return false and leave the item unchanged.
        /// </summary>
        private bool PhotoGridDragChange(int idx, UICustomScrollViewItem item)
        {
            if (idx < 0 || idx >= 6)
                return false;
            SetPhotoSprite(item, idx, _panelPhoto.NowRoleId, _panelPhoto.NowClothesId);
            return true;
        }

        /// <summary>
        /// Item.Index is 0-based and photoId is 1-based; the marker takes the x that
        /// SetPhotoPosition gives for the index.
        /// </summary>
        private void PhotoOnCenter(GameObject centerObj)
        {
            UICustomScrollViewItem item = centerObj.GetComponent<UICustomScrollViewItem>();
            photoId = item.Index + 1;        

            _picPoint.transform.localPosition = new Vector3(SetPhotoPosition(item.Index), _picPoint.transform.localPosition.y, _picPoint.transform.localPosition.z);
        }

        /// <summary>
        /// Opens the full-screen view on the clicked item's photo, number Index+1.
        /// </summary>
        private void PhotoOnClick(GameObject go)
        {
            UICustomScrollViewItem item = go.GetComponent<UICustomScrollViewItem>();
            int index = item.Index;
            _fullScreenObj.SetActive(true);
            ShowPhotoFullScreen(_fullSreenRole, (index + 1));
        }

        /// <summary>
        /// Maps index 0 to 5 onto x = -125 + 50 * index; any other index gives 0.
        /// </summary>
        private float SetPhotoPosition(int idx)
        {
            float x = 0;
            switch (idx)
            {
                case 0:
                    x = -125f;
                    break;
                case 1:
                    x = -75f;
                    break;
                case 2:
                    x = -25f;
                    break;
                case 3:
                    x = 25f;
                    break;
                case 4:
                    x = 75f;
                    break;
                case 5:
                    x = 125f;
                    break;
                default:
                    break;
            }
            return x;

        }

        /// <summary>
        /// num is the 1-based photo number and selects clothes_photo1 to clothes_photo6; any other
        /// num gives 0, which callers size as a 340 by 512 portrait; the table lookup runs before
        /// the switch either way.
        /// </summary>
        private int GetPhotoType(int num, int clothesId)
        {
            int type = 0;
            RoleClothesDesignData data = DesignTableManager.Instance.GetDesignTable<RoleClothesDesignTable>().GetDesignData(clothesId);

            switch (num)
            {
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
        /// Sizes and rotates the sprite by the same type rules as SetPhotoSprite, then scales it to
        /// the UI root height; isRotate records the type-2 case.
        /// </summary>
        private void ShowPhotoFullScreen(UISprite pic, int idx)
        {
            GameFunc.SetAtlas(pic, GuiPathDefine.CHARACTERFULLROOT, string.Format("MM_full_{0}_{1}", _panelPhoto.NowRoleId, _panelPhoto.NowClothesId), string.Format("MM_full_{0}_{1}_{2}", _panelPhoto.NowRoleId, _panelPhoto.NowClothesId, idx));
            if (pic.gameObject.transform.localRotation.z > 0.0f)
            {
                pic.gameObject.transform.localRotation = Quaternion.AngleAxis(0.0f, Vector3.forward);
            }
            bool isRotate = false;

            int clothesPhotoId = (int)(_panelPhoto.NowRoleId * 100 + _panelPhoto.NowClothesId);
            int type = GetPhotoType(idx, clothesPhotoId);          
            if (type == 3)
            {
                pic.width = 512;
                pic.height = 512;
            }
            else if (type == 2)
            {
                pic.width = 510;
                pic.height = 768;
                pic.gameObject.transform.localRotation = Quaternion.AngleAxis(90.0f, Vector3.forward);
                isRotate = true;
            }
            else
            {
                pic.width = 340;
                pic.height = 512;
            }
            _fullScreenObj.SetActive(true);
	        
            // Casts the current scene to ScenePhoto, so this view is meant to run only inside that
            // scene.
            ScenePhoto scene = (ScenePhoto)SingletonBase<SceneManager>.Instance.CurScene;
            // The sprite is turned 90 degrees, so width set to the root height runs along the
            // screen's vertical, and height keeps the 768:512 ratio; root height 720 gives 720 by
            // 1080.
            if (isRotate)
            {
                pic.width = scene.UIRootHeight();
                pic.height = 768 * scene.UIRootHeight() / 512;
            }
            else
            {
                // Width is scaled before height is overwritten, which keeps the aspect ratio in
                // integer math; 340 by 512 at root height 720 gives 340*720/512 = 478 by 720, and
                // a 512 square gives 720 by 720.
                pic.width = (pic.width * scene.UIRootHeight() / pic.height);
                pic.height = scene.UIRootHeight();              
            }
        }

        private void HidePhotoFullScreen()
        {
            _fullScreenObj.SetActive(false);
        }

        private void OnBtnClick(GameObject obj)
        {
            // Each branch matches one of the three buttons wired in Start; a null object counts as
            // a background click and reports 0.
            if (obj == _cameraIcon.gameObject)
            {
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHOTO_DEEP_CAMERA, null);
                _btnCb(1);
            }
            else if (obj == null || obj == _black_bg.gameObject)
            {
                _btnCb(0);
            }
            else if (obj == _fullSreenBtn.gameObject)
            {
                HidePhotoFullScreen();
            }
        }

        /// <summary>
        /// Both callbacks are added as one-shot, so they run once when the tween finishes and are
        /// then removed; the lock on all input holds until then, and the caller's callback is
        /// queued ahead of the unlock.
        /// </summary>
        private void PlayTweener(bool forward, EventDelegate.Callback finishCb = null)
        {
            if (finishCb != null)
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            LockManager.Instance.LockAll("RolePhotoTween");
            EventDelegate.Callback setOnFinish = () =>
            {
                LockManager.Instance.UnlockAll("RolePhotoTween");
            };
            EventDelegate.Add(_uiPlayTween.onFinished, setOnFinish, true);
            // The panel title is hidden while this view slides in and shown again as it slides
            // out.
            if (forward)
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
            else 
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Show();
            _uiPlayTween.tweenGroup = forward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

    }
}
