/*
 * Runs the machine info panel: on enable it fills a vertical scroll view with one item per
 * machine, scrolls it to CurrentMachineNo and binds the close button. As items update, it tracks
 * an approximate current machine and, at most once a second, asks the server for the next or
 * previous page when that machine nears a page edge. Show holds a UI lock and Hide releases it.
 * Each tween holds a separate in or out lock until it finishes, and destroy releases all of them.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using Newtonsoft.Json;
using UnityEngine;

namespace Game.Gui.Panel
{
	public class PanelSlot2MachineInfo : PanelBase
	{
		const float _sendInterval = 1f;
		const string _PANEL_MACHINEINFO_LOCK_KEY = "slot2MachineInfo";
		/// <summary>
		/// Appended to the panel key so the show and hide tween locks stay separate.
		/// </summary>
		const string _PANEL_MACHINEINFO_INPLAY_LOCK_KEY = "(in)";
		const string _PANEL_MACHINEINFO_OUTPLAY_LOCK_KEY = "(out)";
		[SerializeField]
		UIButton _closeBtn;
		[SerializeField]
		UIPlayTween _playTween;
		[SerializeField]
		UjScrollView _scrollview;
		private int _currentMachineNo;
		private float _lastSendTime = 0f;

		protected override void OnPanelAwake()
		{
		}

		protected override void OnPanelStart()
		{
		}

		protected override void OnPanelEnable()
		{
			Init();
		}

		protected override void OnPanelDisable()
		{
			SingletonBase<LockManager>.Instance.UnlockUI(_PANEL_MACHINEINFO_LOCK_KEY);
		}

		protected override void OnPanelUpdate()
		{
		}

		protected override void OnPanelDestroy()
		{
			SingletonBase<LockManager>.Instance.UnlockUI(_PANEL_MACHINEINFO_LOCK_KEY);
			SingletonBase<LockManager>.Instance.UnlockAll(_PANEL_MACHINEINFO_LOCK_KEY + _PANEL_MACHINEINFO_INPLAY_LOCK_KEY);
			SingletonBase<LockManager>.Instance.UnlockAll(_PANEL_MACHINEINFO_LOCK_KEY + _PANEL_MACHINEINFO_OUTPLAY_LOCK_KEY);
		}

		public void Show()
		{
			PlayTween(true);
			SingletonBase<LockManager>.Instance.LockUI(_PANEL_MACHINEINFO_LOCK_KEY);
		}

		public void Hide()
		{
			PlayTween(false);
			SingletonBase<LockManager>.Instance.UnlockUI(_PANEL_MACHINEINFO_LOCK_KEY);
		}

		/// <summary>
		/// Activates the panel before the show tween so it is visible, and deactivates only after
		/// the hide tween finishes; a one-shot callback releases the lock.
		/// </summary>
		void PlayTween(bool forward)
		{
			string lockKeyString = _PANEL_MACHINEINFO_LOCK_KEY + (forward ? _PANEL_MACHINEINFO_INPLAY_LOCK_KEY : _PANEL_MACHINEINFO_OUTPLAY_LOCK_KEY);
			SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
			_playTween.tweenGroup = forward == true ? 0 : 1;
			EventDelegate.Add(_playTween.onFinished, () => {
				if (!forward)
					SetActive(false);

				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
			}, true);

			if (forward == true)
				SetActive(true);

			_playTween.Play(true);
		}

		private void Init()
		{
			InitScrollView();
			InitButton();
		}

		private void InitScrollView()
		{
			if (_scrollview == null) {
				TitanUtil.Log.Warn("_scrollview is null.");
				return;
			}

			int machineSum = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().MachineSum;
			int curMachineNo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().CurrentMachineNo;
			// Clamped to 3 as in the lobby; machine 8 shifts the view by 5 cells.
			int lastMachineNo = curMachineNo > 3 ? curMachineNo : 3;
			// Reposition puts the view where the bar points, so the bar goes back to 0 first and
			// the offset below starts from the top.
			_scrollview.verticalScrollBar.value = 0f;
			_scrollview.Reposition();
			_scrollview.SetContent<GridItemSlot2MachineInfo>(machineSum, (obj, idx) => {
				// SetContent gives 0-based indices; machine numbers are 1-based.
				int index = idx + 1;
				obj.OnUpdateItem(index);
				OnUpdateMachineNumber(index);
			}, false); //lazyMode = false , 這邊不能用lazyMode的方式做更新 , 因需要捲動到主遊戲拉霸所在的位置。 clipOffset不能用ResetPosition去做還原。如果用ResetPosition做還原回更新scrollview的話 , 要再去做遊戲區域，拉回lastCenterNo的動作，拉回的話可能會有中間位置跳動

			// Vertical mirror of the lobby placement: content moves up and the clip offset moves
			// down by the same amount.
			float offsetY = _scrollview.transform.localPosition.y + ((lastMachineNo - 3) * _scrollview.cellHeight);
			_scrollview.transform.localPosition = new Vector3(_scrollview.transform.localPosition.x, offsetY, _scrollview.transform.localPosition.z);

			offsetY = _scrollview.GetComponent<UIPanel>().clipOffset.y - ((lastMachineNo - 3) * _scrollview.cellHeight);
			_scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(_scrollview.GetComponent<UIPanel>().clipOffset.x, offsetY);
		}

		/// <summary>
		/// Nudges the tracked machine toward the item just updated: a higher number sets it to
		/// number-2, a lower one to number+3. It then checks page edges using a 0-based pageIndex
		/// and pageMaxIndex = ceil(MachineSum/countPerPage). Example: 30 per page and 100 machines
		/// give 4 pages. Tracked 35 is below 30+10, so page 1 is requested; tracked 55 is above
		/// 60-10, so page 3 is requested. _lastSendTime changes only when a request is sent.
		/// </summary>
		private void OnUpdateMachineNumber(int number)
		{
			if (_currentMachineNo < number) {
				_currentMachineNo = number - 2;
			} else if (_currentMachineNo > number) {
				_currentMachineNo = number + 3;
			}

			if (_lastSendTime + _sendInterval < Time.time)
			{
				int countPerPage = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().CountPerPage;
				int pageIndex = _currentMachineNo / countPerPage;
				int pageMaxIndex = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().MachineSum;
				pageMaxIndex = (pageMaxIndex + countPerPage - 1) / countPerPage;

				if (_currentMachineNo < pageIndex * countPerPage + (countPerPage / 3)
					&& pageIndex > 0)
				{
					RpcImplement.RpcSender.MachineDataList((uint)pageIndex);
					_lastSendTime = Time.time;
				}
				else if (_currentMachineNo > (pageIndex + 1) * countPerPage - (countPerPage / 3)
					&& (pageIndex + 1) < pageMaxIndex)
				{
					RpcImplement.RpcSender.MachineDataList((uint)(pageIndex + 2));
					_lastSendTime = Time.time;
				}
			}
		}

		private void InitButton()
		{
			_closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnCloseClick;
		}

		/// <summary>
		/// Static, because it only closes the current subscene.
		/// </summary>
		static void OnBtnCloseClick(GameObject go)
		{
			SingletonBase<Core.Scene.SceneManager>.Instance.CurScene.CloseCurSubScene();
		}
	}
}
