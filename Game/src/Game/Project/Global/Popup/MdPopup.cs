/*
 * Thin wrapper that opens or hides the panel showing a character in a given outfit with a message
 * and one button.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Player;
using System;

namespace Game.Project.Global.Popup
{
	public class MdPopup
	{
		private SceneGlobal _sceneGlobal;

		public MdPopup(SceneGlobal sceneGlobal)
		{
			_sceneGlobal = sceneGlobal;
		}

		/// <summary>
		/// 開啟MD-popup
		/// </summary>
		/// <param name="roleId">角色id</param>
		/// <param name="clothesId">服裝id</param>
		/// <param name="content">內容</param>
		/// <param name="cb">關閉時callback</param>
        public void Show(int roleId, int clothesId, string content, Action cb = null)
        {
			// The button text is fixed to the shared confirm string.
			_sceneGlobal.PanelMdPopup.Show(roleId, clothesId, DefString.Confirm, content, cb);
        }

		/// <summary>
		/// 開啟MD-popup，由Role.cs取得MD的角色與服裝。
		/// </summary>
		/// <param name="btnText">按鈕文字</param>
		/// <param name="content">內容</param>
		/// <param name="cb">關閉時callback</param>
		public void ShowWithOwnUseMD(string btnText, string content, Action cb = null)
		{
			// Uses the local player's own character and outfit numbers in place of ids passed in.
			var roleId = PlayerData.Instance.Role.CharNo;
			var clothesId = PlayerData.Instance.Role.ClothNo;
			_sceneGlobal.PanelMdPopup.Show(roleId, clothesId, btnText, content, cb);
		}

		public void Hide()
		{
			_sceneGlobal.PanelMdPopup.Hide();
		}
	}
}
