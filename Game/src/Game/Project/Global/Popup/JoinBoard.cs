/*
 * Drives joining a mahjong board: Show registers the sign-up and table-info reply handlers, starts
 * the BoardManager, locks the UI under the "JoinRpc" key and preloads the "inGame" atlas. Once the
 * atlas loads, it sends the sign-up request, either at once or after DelayTimeToSignUp seconds.
 * The sign-up reply releases the lock and routes to SignUpEnter or SignUpQuit. On failure, these
 * paths run the one-shot SignUpEnterFailCb and shut the BoardManager down. UnReg detaches the two
 * handlers.
 */
using System;
using System.Collections;
using Game.RpcImplement;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Gui.Component;
using Game.Project.Data;
using Game.Project.Mj;
using Game.Project.Player;
using UnityEngine;
using TitanUtil;
using System.Collections.Generic;
using Game.Form.Table;
using Game.Core.Util;

namespace Game.Project.Global.Popup
{
	public class JoinBoard
	{
		private SceneGlobal _sceneGlobal;
		/// <summary>
		/// Set from the table list only when a sign-up succeeds with eventId 0.
		/// </summary>
		private TableInfo _tableInfos;

		public JoinBoard(SceneGlobal sceneGlobal)
		{
			_sceneGlobal = sceneGlobal;
			_tableInfos = null;

			// SignUpEnterFailCb is not reset here and keeps whatever the caller last assigned.
			DelayTimeToSignUp = 0f;
			SignUpQuitCb = null;
		}

		#region public method
		
		/// <summary>
		/// One-shot: each path that invokes it sets it back to null, so callers must assign it
		/// again before each Show.
		/// </summary>
		public Action SignUpEnterFailCb { get; set; }

		public Action SignUpQuitCb { get; set; }

		/// <summary>
		/// Zero means sign up immediately; a TABLE_INFOS reply resets it to zero.
		/// </summary>
		public float DelayTimeToSignUp { get; set; }

		public void Show(uint boardId)
		{
			//上桌動作聲
			SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");

			//註冊遊戲訊息事件
			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((uint)MjEventType.SIGN_UP, OnReplyConfirmSignUp) == false)
			{
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.AddListener((uint)MjEventType.SIGN_UP, OnReplyConfirmSignUp);
			}

			//註冊遊戲訊息事件
			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((uint)MjEventType.TABLE_INFOS, OnReplyTableCheckage) == false)
			{
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.AddListener((uint)MjEventType.TABLE_INFOS, OnReplyTableCheckage);
			}
			SingletonBase<BoardManager>.Instance.StartUp();

			// The "JoinRpc" key must match the unlocks in the atlas-failure branch and in
			// OnReplyConfirmSignUp, or the UI stays locked.
			SingletonBase<Manager.LockManager>.Instance.LockUI("JoinRpc");
			SingletonBase<Manager.LockManager>.Instance.LockSystemUI("JoinRpc");

			var preLoadDoneCb = new Action<bool, object[]>((success, args) =>
				{
					if (success)
					{
						if (DelayTimeToSignUp != 0)
						{
							// The delay coroutine is started on PlayerData rather than on this
							// plain class.
							SingletonBase<PlayerData>.Instance.StartCoroutine(WaitForSecondToDo(DelayTimeToSignUp, () =>
								{
									RpcSender.MJ_SignUp(boardId);
								}));
						}
						else
						{
							RpcSender.MJ_SignUp(boardId);
						}
					}
					else
					{
						TitanUtil.Log.Error("PreLoad InGame Atlas Fail.");

						// Atlas failure ends the attempt before any request is sent, so it undoes
						// the BoardManager start-up and the lock.
						if (SignUpEnterFailCb != null)
						{
							SignUpEnterFailCb.Invoke();
							SignUpEnterFailCb = null;
						}

						SingletonBase<BoardManager>.Instance.ShutDown();
						SingletonBase<Manager.LockManager>.Instance.UnlockUI("JoinRpc");
						SingletonBase<Manager.LockManager>.Instance.UnlockSystemUI("JoinRpc");
					}
				});

			PreLoadInGameAtlas(preLoadDoneCb);
		}
		
		public void UnReg()
		{
			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((uint)MjEventType.SIGN_UP, OnReplyConfirmSignUp))
			{
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.RemoveListener((uint)MjEventType.SIGN_UP, OnReplyConfirmSignUp);
			}

			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((uint)MjEventType.TABLE_INFOS, OnReplyTableCheckage))
			{
				SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.RemoveListener((uint)MjEventType.TABLE_INFOS, OnReplyTableCheckage);
			}
		}
		
		#endregion

		#region private method

		#region - OnReply -

		private void OnReplyTableCheckage(MjEvent evt)
		{
			// Any table-info reply hides the join panel and cancels future sign-up delays.
			_sceneGlobal.PanelJoinBoard.Hide();
			DelayTimeToSignUp = 0f;
		}

		private void OnReplyConfirmSignUp(MjEvent evt)
		{
			// The reply carries result, gid, eventId, amount and time in that fixed order.
			uint result = (uint)evt.paramsList[0];
			uint gid = (uint)evt.paramsList[1];
			uint eventId = (uint)evt.paramsList[2];
			uint amount = (uint)evt.paramsList[3];
			uint time = (uint)evt.paramsList[4];

			SingletonBase<Manager.LockManager>.Instance.UnlockUI("JoinRpc");
			SingletonBase<Manager.LockManager>.Instance.UnlockSystemUI("JoinRpc");

			// A result of 0 goes to the enter path; any other value goes to the quit path.
			if (result == 0)
			{
				SignUpEnter(gid, eventId, amount, time);
			}
			else
			{
				SignUpQuit(gid, eventId, amount);
			}
		}

		private void SignUpEnter(uint gid, uint eventId, uint amount, uint time)
		{
			if (eventId == 0)
			{
				_tableInfos = PlayerData.Instance.GetPlatformGameData<MjData>().TableListsData.tables[gid];
				// Unity's integer Random.Range excludes its upper bound, so this picks 1, 2 or 3.
				_sceneGlobal.PanelJoinBoard.Show(Convert.ToUInt32(UnityEngine.Random.Range(1, 4)),
					_tableInfos.boardRuleInfo.bet, 
					_tableInfos.boardRuleInfo.tai, 
					_tableInfos.boardRuleInfo.round,
					_tableInfos.boardRuleInfo.round_type,
					() =>
					{
						// The panel's button re-sends sign-up for the latest table with a second
						// argument of 1, then shuts the BoardManager down.
						RpcSender.MJ_SignUp(PlayerData.Instance.SignUpInfo.LatestSignUpTableId, 1);

						SingletonBase<BoardManager>.Instance.ShutDown();
					});
			}
			else
			{
				switch (eventId)
				{
					case 5:
						{
							TitanUtil.Log.Warn("in preshutdown : left second::" + time);

							// Integer division plus one rounds up to the next whole 60: time 150
							// gives 2 + 1 = 3, time 120 gives 3, and time 0 gives 1.
							int leftSecond = (int)time / 60 + 1;

							string content = string.Format(DefString.GetString(200), leftSecond);
							List<PopupBtnData> btnList = new List<PopupBtnData>()
							{
								new PopupBtnData(DefString.Confirm, () =>
								{
									// Switches to the lobby only when another scene is loaded.
									if (GameRuntime.LoadedSceneName != "lobby")
										SingletonBase<SceneManager>.Instance.SwitchScene("lobby");
								})
							};
							_sceneGlobal.PopupWndMgr.MsgBox.ShowWithLogId(200, content, btnList);
						}
						break;

					case 2:
						{
							// Unlike the other cases, its confirm button does nothing and leaves
							// the scene as it is.
							var btnList = new List<PopupBtnData>()
							{
								new PopupBtnData(DefString.Confirm, () => {})
							};
							_sceneGlobal.PopupWndMgr.MsgBox.ShowWithLogId(1601, string.Format(DefString.GetString(1601), eventId), btnList);
						}
						break;

					case 6:
						{
							var btnList = new List<PopupBtnData>()
							{
								new PopupBtnData(DefString.Confirm, () =>
								{
									if (GameRuntime.LoadedSceneName != "lobby")
										SingletonBase<SceneManager>.Instance.SwitchScene("lobby");
								})
							};
							_sceneGlobal.PopupWndMgr.MsgBox.ShowWithLogId(1602, string.Format(DefString.GetString(1602), eventId), btnList);
						}
						break;

					case 8:
					case 9:
					case 10:
						{
							var btnList = new List<PopupBtnData>()
							{
								new PopupBtnData(DefString.Confirm, () =>
								{
									if (GameRuntime.LoadedSceneName != "lobby")
										SingletonBase<SceneManager>.Instance.SwitchScene("lobby");
								})
							};
							_sceneGlobal.PopupWndMgr.MsgBox.ShowWithLogId(1603, string.Format(DefString.GetString(1603), eventId), btnList);
						}
						break;

					default:
						{
							var btnList = new List<PopupBtnData>()
							{
								new PopupBtnData(DefString.Confirm, () =>
								{
									if (GameRuntime.LoadedSceneName != "lobby")
										SingletonBase<SceneManager>.Instance.SwitchScene("lobby");
								})
							};
							// An unlisted eventId gets a plain English message with no
							// string-table lookup or log id.
							_sceneGlobal.PopupWndMgr.MsgBox.Show(string.Format("Error: Sign up enter[eventId:{0}]", eventId), btnList);
						}
						break;
				}

				// This runs as soon as the box is shown, not when it is confirmed, for every
				// non-zero eventId.
				if (SignUpEnterFailCb != null)
				{
					SignUpEnterFailCb.Invoke();
					SignUpEnterFailCb = null;
				}

				SingletonBase<BoardManager>.Instance.ShutDown();
			}
		}

		private void SignUpQuit(uint gid, uint eventId, uint amount)
		{
			// eventId 0 runs the one-shot quit callback, 1 shows an error, and other values do
			// nothing.
			if (eventId == 0)
			{
				if (SignUpQuitCb != null)
				{
					SignUpQuitCb.Invoke();
					SignUpQuitCb = null;
				}
			}
			else if (eventId == 1)
			{
				var btnList = new List<PopupBtnData>()
				{
					new PopupBtnData(DefString.Confirm, () => { })
				};
				_sceneGlobal.PopupWndMgr.MsgBox.Show(string.Format("Error: Sign up quit[eventId:{0}]", eventId), btnList);
			}
		}

		#endregion

		private IEnumerator WaitForSecondToDo(float second, Action action)
		{
			// WaitForSeconds counts scaled game time.
			yield return new WaitForSeconds(second);

			if (action != null)
				action.Invoke();
		}

		private void PreLoadInGameAtlas(Action<bool, object[]> preLoadDoneCb)
		{
			// Wraps the caller's callback so the load-finish time is logged before the result is
			// forwarded.
			AssignAtlasCtrl.CompleteCallback completeCallback = ((success, args) => 
				{
					TitanUtil.Log.Info("PreLoadInGameAtlas Done {0}", Time.time);
					preLoadDoneCb(success, args);
				});

			AssignAtlasData atlasData = new AssignAtlasData();
			atlasData.path = Game.Core.Gui.GuiPathDefine.ATLASROOT;
			atlasData.cb = completeCallback;
			atlasData.atlasName = "inGame";

			TitanUtil.Log.Info("Start PreLoad InGame Atlas.[{0}]", Time.time);
			AssignAtlasCtrl.PreloadAtlas(atlasData);
		}
		
		#endregion
	}
}
