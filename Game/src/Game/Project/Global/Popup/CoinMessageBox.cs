/*
 * Builds a QueryData from content text and buttons and sets gold figures on the shared coin popup
 * panel. Every path then funnels through Show(QueryData), which plays the UI sound and shows the
 * panel, so each gold setter has to run before that final call.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Data;
using System.Collections.Generic;

namespace Game.Project.Global.Popup
{
	public class CoinMessageBox
	{
		private SceneGlobal _sceneGlobal;
		public CoinMessageBox(SceneGlobal sceneGlobal)
		{
			_sceneGlobal = sceneGlobal;
		}

		/// <summary>
		/// Passes the player's current gold from PlayerData, along with the cost to display, before
		/// showing.
		/// </summary>
		public void Show(string content, List<PopupBtnData> btns, double useGold )
		{
			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btns);
			SingletonBase<SceneGlobal>.Instance.PanelCoinPopup.SetNowGold( SingletonBase<PlayerData>.Instance.Info.Gold );
			SingletonBase<SceneGlobal>.Instance.PanelCoinPopup.SetUseGold( useGold );
			Show(data);
		}	
		
		public void ShowWithoutUpGold(string content, List<PopupBtnData> btns, float getGold)
		{
			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btns);
			SingletonBase<SceneGlobal>.Instance.PanelCoinPopup.SetWithoutUpGold( getGold );
			Show(data);
		}

		public void ShowWithoutDownGold(string content, List<PopupBtnData> btns, float getGold)
		{
			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btns);
			SingletonBase<SceneGlobal>.Instance.PanelCoinPopup.SetWithoutDownGold( getGold );
			Show(data);
		}		

		public void Show(QueryData data)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			_sceneGlobal.PanelCoinPopup.Show(data);
		}

		public void Hide() 
		{
			// Returns quietly when the panel reference is null, so calling Hide then does nothing.
			if( _sceneGlobal.PanelCoinPopup == null )
				return;

			_sceneGlobal.PanelCoinPopup.Hide();
			if( false == _sceneGlobal.IsOtherSystemPanelActive( _sceneGlobal.PanelCoinPopup ) )
			{

			}
		}
	}
}
