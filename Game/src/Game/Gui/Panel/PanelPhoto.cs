/*
 * Drives the character photo panel: a role icon list filtered by category, a top tab bar that
 * swaps between a role-info sheet (stamp progress and buy/unlock button) and a clothes sheet
 * (clothes list, full-photo viewer, accompany choice), and the hand-off to a separate camera view.
 * InitPanel wires button callbacks once, and they route clicks into private handlers. Those
 * handlers read the player's stamp records from the PlayerData singleton, look up design tables
 * and downloaded bundles, then show message boxes, start download coroutines or send RPCs. Server
 * replies come back as role events registered in OnPanelEnable and refresh the sheets. Fields such
 * as _nowRoleId, _nowClothesId, _photoWndType and _clothesState are the shared selection state
 * that the handlers read and rewrite, and moves to the camera are announced through Event.
 */
using System;
using UnityEngine;
namespace Game.Gui.Panel
{
	public class PanelPhoto : Game.Core.Gui.Panel.PanelBase {
		[SerializeField]
		private Game.Gui.Component.UiPhotoRoleTop _uiPhotoRoleTop;

		[SerializeField]
		private Game.Gui.Component.UiPhotoRoleInfo _uiPhotoRoleInfo;

		[SerializeField]
		private Game.Gui.Component.UiPhotoRoleIcon _uiPhotoRoleIcon;

		[SerializeField]
		private Game.Gui.Component.UiPhotoRoleAccompany _uiPhotoRoleAccompany;

		[SerializeField]
		private Game.Gui.Component.UiPhotoFilterpopup _uiPhotoFilterpopup;

		[SerializeField]
		private Game.Gui.Component.UiPhotoRoleClothes _uiPhotoRoleClothes;

		[SerializeField]
		private Game.Gui.Component.UiPhotoRolePhoto _uiPhotoRolePhoto;

		[SerializeField]
		private Game.Gui.Component.UiPhotoCamera _uiPhotoCamera;

		[SerializeField]
		private UIPlayTween _uiPlayTween;

		[SerializeField]
		private GameObject _photoPanelBackground;

		[SerializeField]
		private GameObject _photoPanelRole;

		[SerializeField]
		private UISprite _roleSp;

		[SerializeField]
		private UIButton _cameraBtn;

		[SerializeField]
		private UILabel _roleName;

		/// <summary>
		/// Which sheet the middle area shows. PanelEnable resets it to ROLEINFO and the tab buttons
		/// switch between ROLEINFO and ROLECLOTHES; for ROLEPOWER and NONE, ShowSheet shows
		/// nothing.
		/// </summary>
		private PhotoWndType _photoWndType = PhotoWndType.NONE;
		/// <summary>
		/// GOTOPHOTO when the clothes sheet was opened from its tab, so clicking owned clothes
		/// opens the photo viewer. ACCOMPANY when it was opened through the accompany popup, so
		/// clicking owned clothes asks the server to equip them. NONE after
		/// HideRoleClothesAndShowSheet.
		/// </summary>
		private ClothesState _clothesState = ClothesState.NONE;
		/// <summary>
		/// Set by ActiveCameraUI and ActivePhotoUI and read by CameraBack to decide whether the
		/// camera back button returns to this panel or reopens the camera.
		/// </summary>
		private CameraBackState _cameraBackState = CameraBackState.NONE;
		/// <summary>
		/// Names of the out tweens still running during PlayTweenOut; CallBackCount removes each as
		/// it ends and fires the final callback when the list is empty.
		/// </summary>
		private System.Collections.Generic.List<string> callbackStr = new System.Collections.Generic.List<string>();

		private Game.Form.Table.RoleZhDesignTable _roleZhDesignTable;

		private Game.Form.Table.RoleClothesDesignTable _roleClothesDesignTable;

		private Game.Form.Row.RoleZhDesignData _roleZhDesignData;

		private Game.Form.Table.FbShareDesignTable _fbShareDesignTable;

		/// <summary>
		/// Selected role and clothes tier number (1-based tier, not the roleId*100+n design key),
		/// read by every handler, download coroutine and GOTO_PHOTO dispatch.
		/// </summary>
		private int _nowRoleId = 0;

		private int _nowClothesId = 0;

		/// <summary>
		/// Cached by ShowRoleInfo for the selected role and reused by StampBtnOnClick to price the
		/// missing stamps.
		/// </summary>
		private int _nowRoleStampCount = 0;

		private int _nowRoleStampStepMax = 0;

		private int _category = 0;

		private int exchangeCount = 0;

		private int photoId = 0;

		/// <summary>
		/// True while an unlock was started from the stamp button rather than from a clothes entry.
		/// ExchangeClothesCheck uses it to pick message 136 over 132, and it is cleared there on
		/// the non-public path or in ShowClothes.
		/// </summary>
		private bool isOpenClothesByStampBtn = false;

		/// <summary>
		/// Camera switch read from the server flags in PanelEnable; when false, every path into the
		/// camera shows message 140 instead.
		/// </summary>
		private bool _enableCamera = true;

		/// <summary>
		/// True only while ShowClothes refreshes the sheets after an unlock; exposed through
		/// UnlockCompelete.
		/// </summary>
		private bool unlockCompelete = false;

		/// <summary>
		/// Set by CameraOnClick when the camera is entered from the full-photo viewer and cleared
		/// by OpenCameraOnClick. PlayerTweenInByCameraBack reopens the viewer only when it is set.
		/// </summary>
		private bool isFromPhoto = false;

		/// <summary>
		/// Carries LoadRoleFull's mode to MMFullDownloadFinish: true shows the full photo, false
		/// goes to the camera.
		/// </summary>
		private bool _isOpenFullClothes = false;

		/// <summary>
		/// Set when an exchange RPC is sent and cleared only by the buttons of the unlock-success
		/// popup. Any further SendExchangeRPC call before that reply sends nothing.
		/// </summary>
		private bool lockRpc = false;

		/// <summary>
		/// Starts false after awake. Each OnPanelEnable/OnPanelDisable pair flips it so that the
		/// very first enable registers nothing and later enables and disables pair up.
		/// </summary>
		private bool _enteringTweenReady = false;

		public enum PhotoStateType
		{
			BackToHome = 1,
			BackToCamera
		}

		private enum PhotoWndType
		{
			NONE,
			ROLEINFO,
			ROLECLOTHES,
			ROLEPOWER
		}

		public enum ClothesState
		{
			NONE,
			GOTOPHOTO,
			ACCOMPANY
		}

		public enum CameraBackState
		{
			NONE,
			BACKTOCAMERA,
			BACKTOPHOTO
		}

		/// <summary>
		/// Created in InitPanel; carries GOTO_PHOTO, CAMERA_BACK and the camera button functions to
		/// listeners outside this panel.
		/// </summary>
		public Game.Core.Event.EventDispatcher<PanelPhotoEvent> Event { get; private set; }

		public int NowRoleId
		{
			get { return _nowRoleId; }
			set { _nowRoleId = value; }
		}

		public int NowClothesId
		{
			get { return _nowClothesId; }
			set { _nowClothesId = value; }
		}

		public bool UnlockCompelete
		{
			get { return unlockCompelete; }
			set { unlockCompelete = value; }
		}

		public int PhotoId
		{
			get { return photoId; }
			set { photoId = value; }
		}

		/// <summary>
		/// InitPanel must run before any enable so that Event, the design tables and the button
		/// callbacks exist. Clearing the flag here makes the first OnPanelEnable a no-op.
		/// </summary>
		protected override void OnPanelAwake()
		{
			InitPanel();
			_enteringTweenReady = false;
		}

		protected override void OnPanelStart()
		{
		}

		protected override void OnPanelUpdate()
		{
		}

		/// <summary>
		/// Trace from awake: the first enable sets the flag true and returns with nothing
		/// registered, and a disable in that state also returns. The next enable sets it false,
		/// registers the three role-event handlers and runs PanelEnable. The matching disable sets
		/// it true and removes the handlers, so from then on each enable pairs with one disable.
		/// </summary>
		protected override void OnPanelEnable()
		{
			if(!_enteringTweenReady){
				// waiting for tween end
				_enteringTweenReady = true;
				return;
			}
			_enteringTweenReady = false;
			Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.Event.AddListener((int)Game.Project.Player.RoleEvent.Func.EXCHAGE_CLOTHES_SUCCESS, this.ReplyClothesChange);
			Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.Event.AddListener((int)Game.Project.Player.RoleEvent.Func.EXCHAGE_SUCCESS, this.ReplyClothesExchange);
			Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.Event.AddListener((int)Game.Project.Player.RoleEvent.Func.BUY_SUCCESS, this.ReplyBuyStampByGold);
			PanelEnable();
		}

		/// <summary>
		/// Returns while the flag is true, so handlers are removed only after an enable that
		/// actually added them.
		/// </summary>
		protected override void OnPanelDisable()
		{
			if(_enteringTweenReady){
				// waiting enter tween finish
				return;
			}
			_enteringTweenReady = true;
			Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.Event.RemoveListener((int)Game.Project.Player.RoleEvent.Func.EXCHAGE_CLOTHES_SUCCESS, this.ReplyClothesChange);
			Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.Event.RemoveListener((int)Game.Project.Player.RoleEvent.Func.EXCHAGE_SUCCESS, this.ReplyClothesExchange);
			Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.Event.RemoveListener((int)Game.Project.Player.RoleEvent.Func.BUY_SUCCESS, this.ReplyBuyStampByGold);
		}

		/// <summary>
		/// Frees the atlas assigned to the role portrait sprite when the panel is destroyed.
		/// </summary>
		protected override void OnPanelDestroy()
		{
			ReleaseMMAtlas();
		}
		#region button Event
		/// <summary>
		/// Clicking the tab that is already shown still logs and plays the click sound but skips
		/// the swap tween.
		/// </summary>
		private void RoleInfoOnClick()
		{
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_ROLE_INFO_BTN, null);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");

			if(_photoWndType == PhotoWndType.ROLEINFO){
				return;
			}
			_photoWndType = PhotoWndType.ROLEINFO;

			PlayMiddleTweener();
		}

		private void RoleClothesOnClick()
		{
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_CLOTHES_INFO_BTN, null);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");

			if(_photoWndType == PhotoWndType.ROLECLOTHES){
				return;
			}
			_photoWndType = PhotoWndType.ROLECLOTHES;

			PlayMiddleTweener();
		}

		/// <summary>
		/// Recomputes the stamp counter of the selected role. With no stamp record it shows stage
		/// 1, count 0 and the tier-1 stamp need. Otherwise the stage is ExchangeCount+1 and the max
		/// comes from SetStepStampMax; for example, ExchangeCount 2 with StampCount 5 shows stage 3
		/// with count 5.
		/// </summary>
		private void ShowRoleInfo()
		{
			_uiPhotoRoleInfo.SetRoleInfo(_nowRoleId);
			Game.Project.Player.RoleStampData data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.IsStampExist(_nowRoleId) ? Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.RoleStampDic[_nowRoleId] : null;
			_nowRoleStampCount = data == null ? 0 : data.StampCount;
			_nowRoleStampStepMax = data == null ? Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(1) : _uiPhotoRoleInfo.SetStepStampMax(data.ExchangeCount);

			// 尚未收集完畢要顯示目前最大值 , 收集完畢保留原本文字.
			int stamp = data == null ? 1 : data.ExchangeCount + 1;
			_uiPhotoRoleInfo.SetStampCount(stamp, _nowRoleStampCount, _nowRoleStampStepMax);
		}

		/// <summary>
		/// Entering the clothes sheet from its tab sets GOTOPHOTO and hides the dark backdrop that
		/// ShowMiddleByAccompany turns on for the accompany flow.
		/// </summary>
		private void ShowClothesInfo()
		{
			_clothesState = ClothesState.GOTOPHOTO;
			this._uiPhotoRoleClothes.Blackbg.gameObject.SetActive(false);
			SetClothesInfo();
		}

		/// <summary>
		/// Rebuilds the clothes list using how many tiers the role has exchanged, then clears the
		/// role's new-clothes marker. The marker is roleId*100 as a string (role 12 gives "1200"),
		/// and the updated list is written to ClientPrefs as JSON.
		/// </summary>
		private void SetClothesInfo()
		{	
			Game.Project.Player.RoleStampData data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.IsStampExist(_nowRoleId) ? Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.RoleStampDic[_nowRoleId] : null;
			int exchangeCount =  data == null ? 0 : data.ExchangeCount;
			_uiPhotoRoleClothes.ShowRoleClothesList(_nowRoleId, exchangeCount);
			string newclothes = (_nowRoleId * 100).ToString();
			if (Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList.Contains(newclothes))
			{
				Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList.Remove(newclothes);
				string content = Newtonsoft.Json.JsonConvert.SerializeObject(Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList);

				Game.Core.Common.ClientPrefs.ShowPhotoClothesNew = content;
			}

			// Runs after the marker is removed, so the clothes tab badge reflects the cleared
			// state.
			SetRemind(_nowRoleId);
		}

		/// <summary>
		/// Stamp button: either unlocks the next tier or offers to buy the missing stamps.
		/// CheckClothes on ExchangeCount+1 decides; if enough stamps are held it goes to
		/// ExchangeClothesCheck. Otherwise the role row decides: whether stamps can be bought
		/// (can_buy 0 shows message 138), whether all tiers are done, and whether the next tier is
		/// public.
		/// </summary>
		private void StampBtnOnClick()
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");

			Game.Project.Player.RoleStampData data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.IsStampExist(_nowRoleId) ? Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.RoleStampDic[_nowRoleId] : null;
			int exchangeCount =  data == null ? 0 : data.ExchangeCount;
			// Set before the check so that ExchangeClothesCheck picks the stamp-button message if
			// the tier turns out not public.
			isOpenClothesByStampBtn = true;
			bool check = CheckClothes(_nowRoleId, exchangeCount + 1);
			if(check){
				ExchangeClothesCheck(data);
			}else{
				_roleZhDesignData = RoleDesignData(_nowRoleId);
				if(_roleZhDesignData == null){
					return;
				}
				Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_BUY_STAMP, null);
				if(_roleZhDesignData.can_buy == 0){
					string content = string.Format(Game.Common.DefString.GetString(138), _roleZhDesignData.StampIntroduce);
					Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MdPopup.Show(_nowRoleId, 1, content, null);
				}else{
					// CheckClothes only handles tiers 1 to 8, so after eight exchanges nothing
					// more can unlock and message 130 replaces the buy prompt.
					if(exchangeCount == 8){
						string content = string.Format(Game.Common.DefString.GetString(130), _roleZhDesignData.CharName);
						Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(130, content);
						return;
					}
					// Design key of the next tier: role 12 with 3 exchanges gives 12*100+3+1 =
					// 1204.
					int key = _nowRoleId * 100 + exchangeCount + 1;
					Game.Form.Row.RoleClothesDesignData clothesData = _roleClothesDesignTable.GetDesignData(key);
					if(clothesData == null){
						return;
					}
					if(clothesData.is_public == 0){
						Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId( 134, Game.Common.DefString.GetString(134));
					}else{
						string content = string.Format(Game.Common.DefString.GetString(105), _roleZhDesignData.CharName, exchangeCount+1);// 确定要解锁{0}的第{1}节点吗？
						// The gold price covers only the stamps still missing for this tier: step
						// max 10, count 7 and stamp_cost 5 give 3*5 = 15.
						int cost = (_nowRoleStampStepMax-_nowRoleStampCount) * _roleZhDesignData.stamp_cost;
						_uiPhotoRoleInfo.ShowUseCoinToBuyStamp(content, cost, _nowRoleId);
					}
				}
			}
		}

		/// <summary>
		/// idx is the 0-based list entry, so the clothes tier is idx+1. Without a stamp record
		/// nothing is owned and message 133 shows. An entry that is exactly the next affordable
		/// tier goes to ExchangeClothesCheck; any other entry is handled by _clothesState.
		/// </summary>
		private void ClothesOnClick(int idx)
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_CLOTHES_LIST_CLICK, idx.ToString());

			Game.Project.Player.RoleStampData data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.IsStampExist(_nowRoleId) ? Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.RoleStampDic[_nowRoleId] : null;
			if(data == null){
				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId( 133, Game.Common.DefString.GetString(133));
				return;
			}
			int clothesId = idx + 1;
			bool check = CheckClothes(_nowRoleId, clothesId);
			if(check){
				ExchangeClothesCheck(data);
			}else{
				// Accompany flow: only owned tiers (number at most ExchangeCount) can be equipped.
				// The role change RPC goes first when the chosen role is not the current
				// character, then the clothes change with key roleId*100+n. The reply arrives as
				// EXCHAGE_CLOTHES_SUCCESS.
				if(_clothesState == ClothesState.ACCOMPANY){
					// 通知服務器
					if(clothesId > data.ExchangeCount){
						Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId( 133, Game.Common.DefString.GetString(133));
						return;
					}
					if(_nowRoleId != Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.CharNo){
						Game.RpcImplement.RpcSender.RoleChange((uint)_nowRoleId);
					}
					Game.RpcImplement.RpcSender.RoleClothesChange((uint)(_nowRoleId * 100 + clothesId));
					return;
				}else if(_clothesState == ClothesState.GOTOPHOTO){
					// Photo flow: the role must exist in RoleDataManager and the tier must be
					// owned. A missing role shows message 133 whatever its ExchangeCount is.
					bool isRoleExist = Game.Project.Manager.RoleDataManager.CheckRoleDataExist(_nowRoleId);
					if((isRoleExist && clothesId > data.ExchangeCount) || (!isRoleExist)){
						Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(133, Game.Common.DefString.GetString(133));
						return;
					}
					// The viewer needs the full atlas bundle of this tier. If it is missing, the
					// confirm button runs LoadRoleFull in viewer mode, which opens the photo after
					// the download.
					if(Game.Core.Common.SingletonBase<Game.Project.Manager.ABDownloadManager>.Instance.IsMMFullAtlasDownload(_nowRoleId, clothesId)){
						// show photo
						_nowClothesId = clothesId;
						ShowRoleFullPhoto(_nowRoleId, clothesId);
					}else{
						// open full 
						_roleZhDesignData = RoleDesignData(_nowRoleId);
						if(_roleZhDesignData == null){
							return;
						}
						string content = string.Format(Game.Common.DefString.GetString(104), _roleZhDesignData.CharName, clothesId);// 此角色的這服裝還沒下載確認進行下載嗎？
						System.Collections.Generic.List<Game.Project.Data.PopupBtnData> btnDatas = new System.Collections.Generic.List<Game.Project.Data.PopupBtnData>(){
							new Game.Project.Data.PopupBtnData(Game.Common.DefString.Confirm, ()=>{
								StartCoroutine(LoadRoleFull(true, _nowRoleId, clothesId));
							}),
							new Game.Project.Data.PopupBtnData(Game.Common.DefString.Cancel, null),
						};// 好/取消

						Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(104, content, btnDatas);
					}
				}
			}
		}

		/// <summary>
		/// Refresh after an unlock, called from the unlock-success popup. ACCOMPANY takes
		/// precedence: in that state the clothes list is refreshed even when the info tab is
		/// selected. isOpenClothesByStampBtn is reset here because ExchangeClothesCheck clears it
		/// only on the non-public path.
		/// </summary>
		private void ShowClothes()
		{
			unlockCompelete = true;
			if(_photoWndType == PhotoWndType.ROLEINFO && _clothesState != ClothesState.ACCOMPANY){
				ShowRoleInfo();
				SetRemind(_nowRoleId);
			}else if(_photoWndType == PhotoWndType.ROLECLOTHES || _clothesState == ClothesState.ACCOMPANY){
				SetClothesInfo();
			}
			_uiPhotoRoleIcon.ShowRoleIconList(_category, _nowRoleId);
			isOpenClothesByStampBtn = false;
			unlockCompelete = false;
		}

		/// <summary>
		/// The popup callback uses 0 to close and a positive value as the chosen role id; negative
		/// values do nothing.
		/// </summary>
		private void ShowRoleAccompanyPopup()
		{
			_uiPhotoRoleAccompany.ShowAccompanyPopup(_nowRoleId, 
			(int obj)=>{
				if(obj == 0){
					_uiPhotoRoleAccompany.HideAccompanyPopup();
				}else if(obj > 0){
					AccompanyListOnClick(obj);
				}
			});
		}

		/// <summary>
		/// A role absent from RoleDataManager only gets message 102. Otherwise it becomes the
		/// selection with tier 1, the state becomes ACCOMPANY, and UI and system UI are locked
		/// under "RoleAccompany". HideRoleClothesAndShowSheet unlocks the same key, so the two must
		/// stay paired.
		/// </summary>
		private void AccompanyListOnClick(int roleId)
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_SELECT_ACCOMPANY_ICON, roleId.ToString());

			bool isRoleExist = Game.Project.Manager.RoleDataManager.CheckRoleDataExist(roleId);
			if(!isRoleExist){
				_roleZhDesignData = RoleDesignData(roleId);
				if(_roleZhDesignData == null){
					return;
				}
				string content = string.Format(Game.Common.DefString.GetString(102), _roleZhDesignData.CharName);
				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(102, content);
			}else{
				_nowRoleId = roleId;
				_nowClothesId = 1;
				_clothesState = ClothesState.ACCOMPANY;

				Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockUI("RoleAccompany", false);
				Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockSystemUI("RoleAccompany");

				PlayMiddleTweenerByAccompany();
				_uiPhotoRoleAccompany.HideAccompanyPopup();
				_uiPhotoRoleIcon.ShowChoosenRoleIconList(_category, _nowRoleId);
			}
		}

		/// <summary>
		/// The callback uses 0 to close and a positive value as the category. FilterListOnClick
		/// stores the category in _category so later icon refreshes keep the filter.
		/// </summary>
		private void ShowFilterPopup()
		{
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_FILTER_BTN, null);
			_uiPhotoFilterpopup.ShowFilterPopup((int index)=>{
				if(index > 0){
					FilterListOnClick(index);
				}else if(index == 0){
					_uiPhotoFilterpopup.HideFilterPopup();
				}
			});
		}

		private void FilterListOnClick(int category)
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_FILTER_SELECT, category.ToString());
			_uiPhotoRoleIcon.SetFilterBtnName(_uiPhotoFilterpopup.SetFilterBtnName(category));
			_category = category;
			_uiPhotoRoleIcon.ShowRoleIconList(category, _nowRoleId);

			_uiPhotoFilterpopup.HideFilterPopup();
		}

		/// <summary>
		/// Selecting a role resets the tier to 1, except for the player's current character, which
		/// keeps its equipped ClothNo. SetRole then swaps the portrait and the open tab is
		/// refreshed for the new role.
		/// </summary>
		private void RoleIconOnClick(int roleId)
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_ROLE_ICON, roleId.ToString());
			_nowRoleId = roleId;
			_nowClothesId = 1;
			if(_nowRoleId == Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.CharNo){
				_nowClothesId = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothNo;
			}
			SetRole(_nowRoleId, _nowClothesId);
			if(_photoWndType == PhotoWndType.ROLEINFO){
				ShowRoleInfo();
				SetRemind(roleId);
			}else if(_photoWndType == PhotoWndType.ROLECLOTHES){
				ShowClothesInfo();
			}
			_uiPhotoRoleIcon.ShowChoosenRoleIconList(_category, roleId);
		}

		private void RoleAccompanyOnClick()
		{
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_SET_ACCOMPANY, null);
			ShowRoleAccompanyPopup();
		}

		/// <summary>
		/// Opens the photo viewer on the given role and tier.
		/// </summary>
		private void ShowRoleFullPhoto(int roleId, int clothesId)
		{
			_uiPhotoRolePhoto.ShowRolePhoto();
			_uiPhotoRolePhoto.ShowRolePhotoList(roleId, clothesId);
		}

		/// <summary>
		/// Camera button inside the photo viewer: hides the viewer, takes the photo id it was
		/// showing and sets isFromPhoto so that coming back from the camera reopens the viewer.
		/// </summary>
		private void CameraOnClick()
		{
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_QUICK_CAMERA, null);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
			this._uiPhotoRolePhoto.HideRolePhoto();
			photoId = this._uiPhotoRolePhoto.PhotoId;
			this.isFromPhoto = true;

			// CloseUI only starts the out tweens and activates the camera UI when they end;
			// GOTO_PHOTO is dispatched at once, before those tweens finish.
			if(_enableCamera){
				this.CloseUI();
				this.Event.Dispatch(PanelPhotoEvent.Func.GOTO_PHOTO, new PanelPhotoEvent(_nowRoleId, _nowClothesId, photoId));
			}else{
				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(140, Game.Common.DefString.GetString(140));
			}
		}

		/// <summary>
		/// Called from outside when the live camera view opens; back should then return to this
		/// panel.
		/// </summary>
		public void ActiveCameraUI(bool isLandscape)
		{
			_cameraBackState = CameraBackState.BACKTOPHOTO;
			_uiPhotoCamera.ActiveCameraUI(isLandscape);
		}

		/// <summary>
		/// Called from outside when the photo result view opens; back should reopen the camera, and
		/// the panel background is shown behind the photo UI.
		/// </summary>
		public void ActivePhotoUI(bool isLandscape)
		{
			_cameraBackState = CameraBackState.BACKTOCAMERA;
			_uiPhotoCamera.ActivePhotoUI(isLandscape);
			_photoPanelBackground.gameObject.SetActive(true);
		}

		public void CloseCameraUI(bool isLandscape)
		{
			_uiPhotoCamera.CloseCameraAllUI(isLandscape);	
		}

		/// <summary>
		/// Hides the fill screen and title, then tweens the sheets and panel out; the camera UI
		/// object turns on only after every out tween has reported done.
		/// </summary>
		public void CloseUI()
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.UiFillScreen.Hide();
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelTitle.Hide(true);
			PlayTweenOut(()=>{
				_uiPhotoCamera.gameObject.SetActive(true);
			});

		}

		/// <summary>
		/// Camera UI back button (index 10). After ActiveCameraUI it tweens the panel back in,
		/// hides the camera UI and dispatches CAMERA_BACK. After ActivePhotoUI it hides the
		/// background and dispatches GOTO_PHOTO with the same role, tier and photo id to reopen the
		/// camera. In NONE nothing happens.
		/// </summary>
		private void CameraBack()
		{
			if(_cameraBackState == CameraBackState.BACKTOPHOTO){
				PlayerTweenInByCameraBack();
				_uiPhotoCamera.gameObject.SetActive(false);
				Event.Dispatch(PanelPhotoEvent.Func.CAMERA_BACK);
			}else if(_cameraBackState == CameraBackState.BACKTOCAMERA){
				_photoPanelBackground.gameObject.SetActive(false);
				Event.Dispatch(PanelPhotoEvent.Func.GOTO_PHOTO, new PanelPhotoEvent(_nowRoleId, _nowClothesId, photoId));
			}
		}
		#endregion

		#region Download
		/// <summary>
		/// Shows the loading bar with staged progress (5%, then 15% after half a second) before
		/// asking ABDownloadManager for the role's half atlas bundle; the download callback
		/// continues in MMHalfDownloadFinish.
		/// </summary>
		private System.Collections.IEnumerator LoadRoleHalf()
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.ShowLoading();
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(.05f);
			yield return new WaitForSeconds(.5f);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(.15f);//讀取頭龕
			yield return new WaitForSeconds(.3f);
			Game.Core.Common.SingletonBase<Game.Project.Manager.ABDownloadManager>.Instance.DownloadMMHalfAB(_nowRoleId, this.MMHalfDownloadCB);
		}

		/// <summary>
		/// Turns the download manager's plain callback back into a coroutine on this panel.
		/// </summary>
		private void MMHalfDownloadCB()
		{
			StartCoroutine(MMHalfDownloadFinish());
		}

		/// <summary>
		/// Pushes the bar to 72% and then 100%, and waits frame by frame until the bar reports
		/// done. The exchange RPC is sent only after the bar has hidden, so the unlock request goes
		/// out once the download has finished.
		/// </summary>
		private System.Collections.IEnumerator MMHalfDownloadFinish()
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(.72f);//讀取圖集
			yield return new WaitForSeconds(.5f);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1f);//讀取完成
			while (!Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.RunDone())
			{
				yield return null;
			}

			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.HideLoading(()=>{
				SendExchangeRPC();
			});
		}

		/// <summary>
		/// Same pattern for the full atlas of one tier. Mode, role and tier are stored in fields
		/// just before the download starts, because MMFullDownloadFinish reads them from the fields
		/// rather than from parameters.
		/// </summary>
		private System.Collections.IEnumerator LoadRoleFull(bool isOpenFullClothes, int roleId, int clothesId)
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.ShowLoading();
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(.03f);//讀取頭龕
			yield return new WaitForSeconds(.5f);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(.23f);//讀取頭龕
			yield return new WaitForSeconds(.3f);

			_isOpenFullClothes = isOpenFullClothes;
			_nowRoleId = roleId;
			_nowClothesId = clothesId;
			Game.Core.Common.SingletonBase<Game.Project.Manager.ABDownloadManager>.Instance.DownloadMMFullAB(roleId, clothesId, this.MMFullDownloadCB);
		}

		private void MMFullDownloadCB()
		{
			StartCoroutine(MMFullDownloadFinish());
		}

		/// <summary>
		/// After the bar hides, viewer mode opens the full photo. Camera mode checks _enableCamera,
		/// then closes the UI and dispatches GOTO_PHOTO with photo id 1.
		/// </summary>
		private System.Collections.IEnumerator MMFullDownloadFinish()
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(.82f);//讀取圖集
			yield return new WaitForSeconds(.5f);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.UpdateProgressBar(1f);//讀取完成
			while (!Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.RunDone())
			{
				yield return null;
			}
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelLoadingBar.HideLoading(()=>{
				if(_isOpenFullClothes){
					ShowRoleFullPhoto(_nowRoleId, _nowClothesId);
				}else if(_enableCamera){
					CloseUI();
					Event.Dispatch(PanelPhotoEvent.Func.GOTO_PHOTO, new PanelPhotoEvent(_nowRoleId, _nowClothesId, 1));
				}else{
					Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(140, Game.Common.DefString.GetString(140));
				}
			});
		}
		#endregion

		/// <summary>
		/// Returns true only when clothesNum is the selected role's next tier (ExchangeCount+1) and
		/// its stamp count reaches the threshold DefineValue gives for that tier. A role without a
		/// stamp record, or a tier outside 1..8, gives false. Example: ExchangeCount 2 and
		/// StampCount 9 pass for clothesNum 3 if GetRoleClothesStamp(3) is at most 9.
		/// </summary>
		public bool CheckClothes(int roleId, int clothesNum)
		{
			Game.Project.Player.RoleStampData data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.IsStampExist(_nowRoleId) ? Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.RoleStampDic[_nowRoleId] : null;
			if(data == null){
				return false;
			}
			int stampCount = data.StampCount;
			int exchangeCount = data.ExchangeCount;
			if(clothesNum != exchangeCount + 1){
				return false;
			}
			if(clothesNum == 1 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(1) ||
				(clothesNum == 2 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(2)) ||
				(clothesNum == 3 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(3)) ||
				(clothesNum == 4 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(4)) ||
				(clothesNum == 5 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(5)) ||
				(clothesNum == 6 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(6)) ||
				(clothesNum == 7 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(7)) ||
				(clothesNum == 8 && stampCount >= Game.Core.Common.SingletonBase<Game.Project.Definition.DefineValue>.Instance.GetRoleClothesStamp(8))){
				return true;
			}
			return false;
		}
		#region Panel init

		/// <summary>
		/// Creates Event and loads the design tables before any UI callback that uses them is
		/// attached.
		/// </summary>
		private void InitPanel()
		{
			this.Event = new Game.Core.Event.EventDispatcher<PanelPhotoEvent>();
			GetDesign();
			_uiPhotoRoleIcon.InitIconScrollView();
			_uiPhotoRoleClothes.InitClothesScrollView();
			_uiPhotoRolePhoto.InitPhotoScrollView();
			AddAllUIEventListener();
		}

		/// <summary>
		/// Each opening resets the panel to the info tab, category 1 and the player's current
		/// character and clothes, so earlier selections do not carry over. The camera stays enabled
		/// unless the server CAMERA flag is present and false.
		/// </summary>
		private void PanelEnable()
		{
			_photoWndType = PhotoWndType.ROLEINFO;
			_uiPhotoRoleIcon.SetFilterBtnName(Game.Common.DefString.GetString(113));
			_category = 1;

			_nowRoleId = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.CharNo;
			_nowClothesId = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothNo;
			_uiPhotoRoleIcon.ShowRoleIconList(_category, _nowRoleId);
			SetRole(_nowRoleId, _nowClothesId);
			SetRemind(_nowRoleId);
			ShowSheet();
			_uiPhotoCamera.gameObject.SetActive(false);
			_enableCamera = true;
			if(Game.Core.Common.GameRuntime.ContainServerEnable(Game.Core.Common.ServerEnableKey.CAMERA)){
				_enableCamera = Game.Core.Common.GameRuntime.GetServerEnable(Game.Core.Common.ServerEnableKey.CAMERA);
			}

			PlayTweener(true);
			SetTitleLink();
		}

		/// <summary>
		/// Fetched once at awake and kept for lookups by key.
		/// </summary>
		private void GetDesign()
		{
			_roleZhDesignTable = Game.Core.Common.SingletonBase<Game.Core.Form.DesignTableManager>.Instance.GetDesignTable<Game.Form.Table.RoleZhDesignTable>();
			_roleClothesDesignTable = Game.Core.Common.SingletonBase<Game.Core.Form.DesignTableManager>.Instance.GetDesignTable<Game.Form.Table.RoleClothesDesignTable>();
			_fbShareDesignTable = Game.Core.Common.SingletonBase<Game.Core.Form.DesignTableManager>.Instance.GetDesignTable<Game.Form.Table.FbShareDesignTable>();
		}

		/// <summary>
		/// Maps each component's index codes to handlers. Top bar: 0 info, 1 clothes. Icon header:
		/// 0 accompany, 1 filter. Icon list: negative ignored, else role id. Clothes list: -1
		/// closes, else entry index. Photo viewer: 0 close, 1 camera. Camera UI: 0 to 9 are
		/// forwarded as PanelPhotoEvent functions and 10 goes to CameraBack.
		/// </summary>
		private void AddAllUIEventListener()
		{
			NGUITools.AddMissingComponent<UJUIEventListener>(this._cameraBtn.gameObject).onClick = this.OpenCameraOnClick;
			_uiPhotoRoleTop.SetBtnCb((int obj)=>{
				if(obj == 0){
					RoleInfoOnClick();
				}else if(obj == 1){
					RoleClothesOnClick();
				}
			});

			_uiPhotoRoleInfo.SetBtnCb(()=>{
				StampBtnOnClick();
			});

			_uiPhotoRoleIcon.SetBtnCb((int idx) =>{
				if(idx == 0){
					RoleAccompanyOnClick();
				}else if(idx == 1){
					ShowFilterPopup();
				}
			}, (int idx)=>{
				if(idx < 0){
					TitanUtil.Log.Warn("no this icon");
					return;
				}
				RoleIconOnClick(idx);
			});

			_uiPhotoRoleClothes.SetBtnCb((int idx)=>{
				if(idx == -1){
					HideRoleClothesAndShowSheet();
				}else{
					ClothesOnClick(idx);
				}
			});

			_uiPhotoRolePhoto.SetBtnCb((int idx) =>{
				// Closing the viewer restores the tier to what the portrait shows: the equipped
				// ClothNo for the current character, else 1.
				if(idx == 0){
					_uiPhotoRolePhoto.HideRolePhoto();
					if(_nowRoleId == Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.CharNo){
						_nowClothesId = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothNo;
					}else{
						_nowClothesId = 1;
					}
				}else if(idx == 1){
					CameraOnClick();
				}
			});

			_uiPhotoCamera.SetBtnCb((int obj) =>{
				switch(obj){
					case 0:
						Event.Dispatch(PanelPhotoEvent.Func.TAKE_PHOTO);
						break;
					case 1:
						Event.Dispatch(PanelPhotoEvent.Func.SHOW_UI);
						break;
					case 2:
						Event.Dispatch(PanelPhotoEvent.Func.HIDE_UI);
						break;
					case 3:
						Event.Dispatch(PanelPhotoEvent.Func.RESET_ROTATION);
						break;
					case 4:
						Event.Dispatch(PanelPhotoEvent.Func.ADJUST_ROTATION);
						break;
					case 5:
						Event.Dispatch(PanelPhotoEvent.Func.INITIAL_CAMERA);
						break;
					case 6:
						Event.Dispatch(PanelPhotoEvent.Func.SCREEN_CHANGE);
						break;
					case 7:
						Event.Dispatch(PanelPhotoEvent.Func.TOOGLE_UI);
						break;
					case 8:
						Event.Dispatch(PanelPhotoEvent.Func.OPEN_DISTANCE);
						break;
					case 9:
						Event.Dispatch(PanelPhotoEvent.Func.LIGHT_SWITCH);
						break;
					case 10:
						CameraBack();
						break;
					default:
						break;
				}
			});
		}

		/// <summary>
		/// Shows the top bar and the sheet for _photoWndType, then fills it; CompleteCb runs when
		/// that sheet's show tween ends. ROLEPOWER and NONE show nothing and never call CompleteCb.
		/// </summary>
		private void ShowSheet(System.Action CompleteCb = null)
		{
			switch(_photoWndType){
				case PhotoWndType.ROLEINFO:
					_uiPhotoRoleTop.ShowRoleTop();
					_uiPhotoRoleTop.SetColorRoleInfo();
					_uiPhotoRoleInfo.ShowRoleInfo(()=>{
						if(CompleteCb != null){
							CompleteCb();
						}
					});
					ShowRoleInfo();
					break;
				case PhotoWndType.ROLECLOTHES:
					_uiPhotoRoleTop.ShowRoleTop();
					_uiPhotoRoleTop.SetColorRoleClothes();
					_uiPhotoRoleClothes.ShowRoleClothes(()=>{
						if(CompleteCb != null){
						CompleteCb();
						}
					});
					ShowClothesInfo();
					break;
				case PhotoWndType.ROLEPOWER:
					break;
				case PhotoWndType.NONE:
					break;
				default:
					TitanUtil.Log.Warn("Photo Wnd Type is not correct.");
					break;
			}
		}

		/// <summary>
		/// Tweens the portrait out; in the out callback it loads the role row, sets the name and
		/// half atlas, and tweens back in. For the player's current character the equipped ClothNo
		/// replaces clothesId.
		/// </summary>
		private void SetRole(int roleId, int clothesId)
		{
			PlayRoleTweener(false , () =>{
				_roleZhDesignData = RoleDesignData(roleId);
				if(_roleZhDesignData == null){
					return;
				}
				this._roleName.text = _roleZhDesignData.CharName;

				if(roleId == Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.CharNo){
					clothesId = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothNo;
				}
				GameFunc.SetMMHalfAtlas(this._roleSp, roleId, clothesId);

				PlayRoleTweener(true);
			});
		}

		/// <summary>
		/// The clothes-tab badge is on while the role's roleId*100 marker is in ClothesNewList; the
		/// icon list is redrawn as well.
		/// </summary>
		private void SetRemind(int roleId)
		{
			string newStatus = (roleId*100).ToString();
			if(Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList.Contains(newStatus)){
				_uiPhotoRoleTop.SetClothesBtnRemind(true);
			}else{
				_uiPhotoRoleTop.SetClothesBtnRemind(false);
			}
			_uiPhotoRoleIcon.ShowRoleIconList(_category, _nowRoleId);
		}

		/// <summary>
		/// Gate before an unlock RPC: the next tier's row must be public and the role's half atlas
		/// must be downloaded. Without the atlas, a confirm popup starts LoadRoleHalf, which sends
		/// the RPC after the download.
		/// </summary>
		private void ExchangeClothesCheck(Game.Project.Player.RoleStampData data)
		{
			// Same roleId*100+n key as StampBtnOnClick, with n being the next tier.
			int clothesId = _nowRoleId * 100 + data.ExchangeCount + 1;
			Game.Form.Row.RoleClothesDesignData clothesData = _roleClothesDesignTable.GetDesignData(clothesId);

			if(clothesData.is_public == 0){
				if(isOpenClothesByStampBtn){
					Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId( 136, Game.Common.DefString.GetString(136));
				}else{
					Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(132, Game.Common.DefString.GetString(132));
				}
				isOpenClothesByStampBtn = false;
				return;
			}

			//  checkAB
			if(Game.Core.Common.SingletonBase<Game.Project.Manager.ABDownloadManager>.Instance.IsMMHalfAtlasDownload(_nowRoleId)){
				SendExchangeRPC();
			}else{
				_roleZhDesignData = RoleDesignData(_nowRoleId);
				if(_roleZhDesignData == null){
					return;
				}
				string content = string.Format(Game.Common.DefString.GetString(103), _roleZhDesignData.CharName);// 此角色的腦堿還沒下載確認進行下載嗎？
				System.Collections.Generic.List<Game.Project.Data.PopupBtnData> btnDatas = new System.Collections.Generic.List<Game.Project.Data.PopupBtnData>(){
					new Game.Project.Data.PopupBtnData(Game.Common.DefString.Confirm, ()=>{
						StartCoroutine(LoadRoleHalf());
					}),
					new Game.Project.Data.PopupBtnData(Game.Common.DefString.Cancel, null),
				};// 好/取消

				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(103, content, btnDatas);
			}
		}

		/// <summary>
		/// Accompany entry: shows the clothes sheet over the dark backdrop and refreshes portrait
		/// and list. Unlike ShowClothesInfo, it leaves _clothesState at ACCOMPANY.
		/// </summary>
		private void ShowMiddleByAccompany()
		{
			this._uiPhotoRoleClothes.Blackbg.gameObject.SetActive(true);
			_uiPhotoRoleTop.ShowRoleTop();
			_uiPhotoRoleClothes.ShowRoleClothes(null);
			SetRole(_nowRoleId, _nowClothesId);
			SetClothesInfo();
		}

		/// <summary>
		/// Leaves the accompany flow: releases the "RoleAccompany" locks, resets the state to NONE,
		/// hides the top bar and clothes sheet, then ShowSheet brings back the tab in
		/// _photoWndType. The go parameter is not read.
		/// </summary>
		private void HideRoleClothesAndShowSheet(GameObject go = null)
		{
			Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockUI("RoleAccompany", false);
			Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockSystemUI("RoleAccompany");
			_clothesState = ClothesState.NONE;
			_uiPhotoRoleTop.HideRoleTop(null);
			_uiPhotoRoleClothes.HideRoleClothes(()=>{
				ShowSheet();
			} );
		}

		/// <summary>
		/// Looks up the role row and also stores it in _roleZhDesignData, so later reads of that
		/// field see this role. A missing row logs a warning and returns null.
		/// </summary>
		private Game.Form.Row.RoleZhDesignData RoleDesignData(int roleId)
		{
			_roleZhDesignData = _roleZhDesignTable.GetDesignData(roleId);
			if(_roleZhDesignData == null){
				TitanUtil.Log.Warn("_roleZhDesign : roleId [{0}] is not found !", roleId);
				return null;
			}
			return _roleZhDesignData;
		}
		#endregion

		#region Tweener
		/// <summary> In / Out </summary>
		/// <param name="isForward"> true : in, false : out </param>
		public void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			// Locks all input under a direction-specific key and unlocks it from a one-shot
			// onFinished delegate, so input stays blocked until the tween group ends. Group 0
			// plays in and group 1 plays out.
			string lockKeyString = "PhotoTween" + (isForward ? "(in)" : "(out)");
			Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockAll(lockKeyString);
			EventDelegate.Callback eventIsPlay = ()=>{
				Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockAll(lockKeyString);
			};
			// The true flag adds each delegate as one-shot, so callbacks do not pile up across
			// repeated plays.
			EventDelegate.Add(_uiPlayTween.onFinished, eventIsPlay, true);
			if(finishCb != null)
			{
				EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
			}
			_uiPlayTween.tweenGroup = isForward == true ? 0 : 1;
			_uiPlayTween.Play(true);
		}

		/// <summary>
		/// Same locking as PlayTweener and the same lock keys, but plays the portrait groups: 4 in,
		/// 3 out. SetRole chains out then in through finishCb.
		/// </summary>
		public void PlayRoleTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			string lockKeyString = "PhotoTween" + (isForward ? "(in)" : "(out)");
			Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockAll(lockKeyString);
			EventDelegate.Callback eventIsPlay = ()=>{
				Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockAll(lockKeyString);
			};
			EventDelegate.Add(_uiPlayTween.onFinished, eventIsPlay, true);
			if(finishCb != null)
			{
				EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
			}
			_uiPlayTween.tweenGroup = isForward == true ? 4 : 3;

			_uiPlayTween.Play(true);
		}

		/// <summary>
		/// Called after _photoWndType has already been switched. It hides the other tab's sheet,
		/// then ShowSheet shows the selected one, so hide and show play in sequence.
		/// </summary>
		private void PlayMiddleTweener(System.Action completeCb = null)
		{
			_uiPhotoRoleTop.HideRoleTop(null);
			if(_photoWndType == PhotoWndType.ROLEINFO){

				_uiPhotoRoleClothes.HideRoleClothes(()=>{
					ShowSheet(()=>{
						if(completeCb != null){
							completeCb();
						}
					});
				});
			}else if(_photoWndType == PhotoWndType.ROLECLOTHES){

				_uiPhotoRoleInfo.HideRoleInfo(()=>{
					ShowSheet(()=>{
						if(completeCb != null){
							completeCb();
						}
					});
				});
			}
		}

		/// <summary>
		/// Hides the sheet of the current tab and opens the accompany clothes view in its place.
		/// </summary>
		private void PlayMiddleTweenerByAccompany()
		{
			_uiPhotoRoleTop.HideRoleTop(null);
			if(_photoWndType == PhotoWndType.ROLEINFO){

				_uiPhotoRoleInfo.HideRoleInfo(()=>{
					ShowMiddleByAccompany();
				});
			}else if(_photoWndType == PhotoWndType.ROLECLOTHES){

				_uiPhotoRoleClothes.HideRoleClothes(()=>{
					ShowMiddleByAccompany();
				});
			}
		}

		/// <summary>
		/// Starts the top bar, open sheet and panel out tweens together, with each registered by
		/// name in callbackStr, and runs Cb only when the last one reports in. All names are added
		/// before their tweens start, so a tween that ends at once cannot empty the list early. On
		/// the info tab three names are added, and Cb fires after the third finishes.
		/// </summary>
		private void PlayTweenOut(System.Action Cb = null)
		{
			callbackStr.Add("PhotoRoleTopTween");
			callbackStr.Add("PhotoTween");

			_uiPhotoRoleTop.HideRoleTop(()=>{
				CallBackCount("PhotoRoleTopTween", Cb);
			});
			
			if(_photoWndType == PhotoWndType.ROLEINFO){
				callbackStr.Add("PhotoRoleInfoTween");
				_uiPhotoRoleInfo.HideRoleInfo(()=>{
					CallBackCount("PhotoRoleInfoTween", Cb);
				});
			}else if(_photoWndType == PhotoWndType.ROLECLOTHES){
				callbackStr.Add("PhotoRoleClothesTween");
				_uiPhotoRoleClothes.HideRoleClothes(()=>{
					CallBackCount("PhotoRoleClothesTween", Cb);
				});
			}

			PlayTweener(false, () =>{
				_photoPanelRole.gameObject.SetActive(false);
				CallBackCount("PhotoTween", Cb);
			});
		}

		/// <summary>
		/// Removes one pending name; once none remain it runs Cb and clears the list.
		/// </summary>
		private void CallBackCount(string name, System.Action Cb = null)
		{
			callbackStr.Remove(name);
			if(callbackStr.Count == 0){
				Cb();
				callbackStr.Clear();
			}
		}

		/// <summary>
		/// Reverse of PlayTweenOut when coming back from the camera: reshows the top bar and open
		/// sheet, reactivates the role object hidden at the end of the out tween, and plays the
		/// panel in. On the clothes tab reached from the viewer, the viewer reopens instead of the
		/// title.
		/// </summary>
		private void PlayerTweenInByCameraBack()
		{
			_uiPhotoRoleTop.ShowRoleTop();
			if(_photoWndType == PhotoWndType.ROLEINFO){
				_uiPhotoRoleInfo.ShowRoleInfo(null);
				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelTitle.Show();
			}else if(_photoWndType == PhotoWndType.ROLECLOTHES){
				_uiPhotoRoleClothes.ShowRoleClothes(null);
				if(isFromPhoto){
					_uiPhotoRolePhoto.ShowRolePhoto();
				}else{
					Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelTitle.Show();
				}
			}
			_photoPanelRole.gameObject.SetActive(true);
			PlayTweener(true);
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.UiFillScreen.Show();
		}
		#endregion

		/// <summary>
		/// Frees the atlas held by the portrait sprite's AssignAtlasCtrl; a sprite without that
		/// component only logs a warning.
		/// </summary>
		public void ReleaseMMAtlas()
		{
			Game.Core.Gui.Component.AssignAtlasCtrl assignAtlasCtrl = this._roleSp.gameObject.GetComponent<Game.Core.Gui.Component.AssignAtlasCtrl>();
			if(assignAtlasCtrl == null){
				TitanUtil.Log.Warn("ReleaseMMAtlas but no AssignAtlasCtrl : _roleSp");
			}else{
				assignAtlasCtrl.RemoveAtlas();
			}
		}

		/// <summary>
		/// Main camera button. It clears isFromPhoto and requires the role to exist (message 101
		/// otherwise) and the full atlas of the current tier. If the atlas is missing, confirming
		/// downloads it through LoadRoleFull in camera mode. With the atlas present it goes to the
		/// camera with photo id 1, or shows message 140 when the camera is off.
		/// </summary>
		private void OpenCameraOnClick(GameObject go)
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
			isFromPhoto = false;
			bool isRoleExist = Game.Project.Manager.RoleDataManager.CheckRoleDataExist(_nowRoleId);
			_roleZhDesignData = RoleDesignData(_nowRoleId);
			if(_roleZhDesignData == null){
				return;
			}

			if(!isRoleExist){
				string content = string.Format(Game.Common.DefString.GetString(101), _roleZhDesignData.CharName);
				System.Collections.Generic.List<Game.Project.Data.PopupBtnData> btnDatas = new System.Collections.Generic.List<Game.Project.Data.PopupBtnData>(){
					new Game.Project.Data.PopupBtnData(Game.Common.DefString.Confirm, null)
				};// 確定
				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(101, content, btnDatas);
				return;
			}

			if(Game.Core.Common.SingletonBase<Game.Project.Manager.ABDownloadManager>.Instance.IsMMFullAtlasDownload(_nowRoleId, _nowClothesId)){
				if(_enableCamera){
					CloseUI();
					Event.Dispatch(PanelPhotoEvent.Func.GOTO_PHOTO, new PanelPhotoEvent(_nowRoleId, _nowClothesId, 1));
				}else{
					Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(140, Game.Common.DefString.GetString(140));
				}
			}else{
				string content = string.Format(Game.Common.DefString.GetString(104), _roleZhDesignData.CharName, _nowClothesId);// 此角色的這服裝還沒下載確認進行下載嗎？
				System.Collections.Generic.List<Game.Project.Data.PopupBtnData> btnDatas = new System.Collections.Generic.List<Game.Project.Data.PopupBtnData>(){
					new Game.Project.Data.PopupBtnData(Game.Common.DefString.Confirm, ()=>{
						StartCoroutine(LoadRoleFull(false, _nowRoleId, _nowClothesId));
					}),
					new Game.Project.Data.PopupBtnData(Game.Common.DefString.Cancel, null),
				};// 好/取消

				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(104, content, btnDatas);
			}
		}

		#region send RPC
		/// <summary> 換服裝 </summary>
		private void SendExchangeRPC()
		{
			// Rechecks CheckClothes at send time, since this can run after a download. If the next
			// tier is still affordable and no exchange is pending, it locks the UI under
			// "RoleItemPopup" and sends the tier number, not the roleId*100 key. The
			// unlock-success popup releases both the lock and lockRpc.
			Game.Project.Player.RoleStampData data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.IsStampExist(_nowRoleId) ? Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.RoleStampDic[_nowRoleId] : null;
			if(data == null){
				return;
			}
			int exchangeNeed = data.ExchangeCount + 1;
			bool check = CheckClothes(_nowRoleId, exchangeNeed);
			if(check && !lockRpc){
				lockRpc = true;
				Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockUI("RoleItemPopup", false);
				Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.LockSystemUI("RoleItemPopup");
				Game.RpcImplement.RpcSender.RoleExchangeClothes((uint)_nowRoleId, (uint)exchangeNeed);
			}
		}
		#endregion

		#region RPC Back
		/// <summary> 改變服裝 </summary>
		private void ReplyClothesChange(Game.Project.Player.RoleEvent e)
		{
			// Reply to the equip RPC: closes the accompany view, then reselects the player's
			// current character and clothes from PlayerData so the portrait and icons match the
			// server.
			HideRoleClothesAndShowSheet();
			_nowRoleId = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.CharNo;
			_nowClothesId = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothNo;
			SetRole(_nowRoleId, _nowClothesId);
			_uiPhotoRoleIcon.ShowRoleIconList(_category, _nowRoleId);
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_ACCOMPANY, null);
		}

		/// <summary> 兌換服裝 </summary>
		private void ReplyClothesExchange(Game.Project.Player.RoleEvent e)
		{
			// ExchangeCount already includes the new tier here, so the key has no +1: role 12
			// reaching 4 exchanges reads row 1204.
			Game.Project.Player.RoleStampData data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.IsStampExist(_nowRoleId) ? Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.RoleStampDic[_nowRoleId] : null;
			int clothesId = _nowRoleId * 100 + data.ExchangeCount;
			Game.Form.Row.RoleClothesDesignData _roleClothesDesignData = _roleClothesDesignTable.GetDesignData(clothesId);
			string content = string.Format(Game.Common.DefString.GetString(106), data.ExchangeCount, _roleClothesDesignData.clothes_name);
			System.Collections.Generic.List<Game.Project.Data.PopupBtnData> btnDatas = new System.Collections.Generic.List<Game.Project.Data.PopupBtnData>(){
				new Game.Project.Data.PopupBtnData(Game.Common.DefString.Confirm, ()=>{
					// Both popup buttons run ShowClothes and release the RoleItemPopup lock and
					// lockRpc, so the panel stays locked until the player dismisses the popup.
					ShowClothes();
					Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockUI("RoleItemPopup", false);
					Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockSystemUI("RoleItemPopup");
					this.lockRpc = false;
				}),
			};// 服裝完成解鎖:恭喜解鎖{0}的{1}！,服裝頁,b_nm_btn_1,fix right
			// The share button is added only when the server flag, if present, allows it and a
			// share account is bound.
			bool isOpenShareBtn = true;
			if(Game.Core.Common.GameRuntime.ContainServerEnable(Game.Core.Common.ServerEnableKey.FACEBOOK)){
				isOpenShareBtn = Game.Core.Common.GameRuntime.GetServerEnable(Game.Core.Common.ServerEnableKey.FACEBOOK);
			}
			bool isBindFbTmp = false;
			if(com.telveza.mars.FacebookFunction.IsBindSysFacebook() || com.telveza.mars.FacebookFunction.IsBindFacebook())
			{
				isBindFbTmp = true;
			}
			isOpenShareBtn = isOpenShareBtn && isBindFbTmp;
			if(isOpenShareBtn){
				btnDatas.Add(new Game.Project.Data.PopupBtnData(Game.Common.DefString.GetString(1700),
					()=>{
					ShowClothes();
					Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockUI("RoleItemPopup", false);
					Game.Core.Common.SingletonBase<Game.Project.Manager.LockManager>.Instance.UnlockSystemUI("RoleItemPopup");
					this.lockRpc = false;
					Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_FB_SHARE, null);
					// The share row comes from the clothes row's fb_id; a missing row skips
					// posting, after the unlock cleanup has already run.
					int fbId = _roleClothesDesignData.fb_id;
					Game.Form.Row.FbShareDesignData fbShareData = _fbShareDesignTable.GetDesignData(fbId);
					if(fbShareData == null){
						return;
					}
					string string_msg = fbShareData.string_msg;
					string string_link = string.Empty;
					string_link = fbShareData.string_link_android;
					string string_pic = fbShareData.string_pic;
					string string_decrip = string.Format( fbShareData.string_decrip, _roleZhDesignData.CharName, _roleClothesDesignData.clothes_name);
					string string_name = fbShareData.string_name;
					string string_caption = fbShareData.string_caption;
					com.telveza.mars.FacebookFunction.PostMessage(string_msg, string_link, string_pic, string_decrip, string_name, string_caption);

				}));
			}

			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(106, content, btnDatas);
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_UNLOCK_CLOTHES, null);
			// Marks both the role and the new clothes key as new and saves the list, so SetRemind
			// shows the badge until SetClothesInfo clears the role marker.
			string newclothes = (_nowRoleId*100).ToString();
			if(!Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList.Contains(newclothes))
			{
				Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList.Add(newclothes);
			}
			Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList.Add(clothesId.ToString());
			string content2 = Newtonsoft.Json.JsonConvert.SerializeObject(Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.Role.ClothesNewList);
			Game.Core.Common.ClientPrefs.ShowPhotoClothesNew = content2;
		}

		/// <summary> 回覆購買腦堿事件 </summary>
		private void ReplyBuyStampByGold(Game.Project.Player.RoleEvent e)
		{
			// Buying stamps changes the count and the tier max, so the info counter is recomputed.
			ShowRoleInfo();
			Game.Core.Common.SingletonBase<Game.Core.Util.TracePointer>.Instance.AddLog(Game.Form.Table.TracePointDesignTable.PANEL_PHOTO_BUY_STAMP_SUCCESS, null);
		}

		#endregion

		#region Title set
		/// <summary>
		/// Binds the shared title bar buttons to this panel on each enable; the right button does
		/// nothing.
		/// </summary>
		private void SetTitleLink()
		{
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
			Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;

		}

		/// <summary>
		/// Back: tweens everything out, then plays the sound and returns to the last main scene.
		/// </summary>
		private void TitleLeftBtnAction()
		{
			PlayTweenOut(()=>{
				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PlaySound("sys_ui");
				Game.Core.Common.SingletonBase<Game.Core.Scene.SceneManager>.Instance.CurScene.SwitchToLastMainScene(true);
			});
		}

		private void TitleRightBtnAction()
		{
		}
		#endregion
	}
}
