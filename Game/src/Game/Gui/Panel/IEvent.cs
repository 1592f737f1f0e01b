/*
 * Abstract base for event panel entries that keeps the owning PanelEvent, counts down seconds
 * against the adjusted game clock, and loads sprites from the event atlas root; subclasses
 * override ShowContent to fill themselves from one row.
 */
using Game.Core.Extension;
using Game.Core.Gui;
using Game.Core.Gui.Component;

namespace Game.Gui.Panel
{
	public abstract class IEvent
	{
		protected PanelEvent _panel;

		public IEvent(PanelEvent panel)
		{
			_panel = panel;
		}

		/// <summary>
		/// 计算活动倒计时
		/// </summary>
		/// <param name="startTime">倒数开始时间</param>
		/// <param name="endTime">倒数结束时间</param>
		/// <returns>返回剩余时间（秒）</returns>
		public uint SetTime(uint startTime, uint endTime)
		{
			uint time = 0;

			uint currentTime = (uint)Game.Common.GameTime.instance.GetAdjustTime();
			// The count runs to startTime before the event and to endTime during it, and is 0
			// after it ends. With now 100, start 50 and end 160, the result is 60.
			if (currentTime > endTime)
			{
				time = 0;
			}
			else if (currentTime >= startTime)
			{
				time = endTime - currentTime;
			}
			else if (currentTime < startTime)
			{
				time = startTime - currentTime;
			}

			return time;
		}

		protected void SetEventSprite(UISprite eventSprite, string atlasName, string spriteName)
		{
			AssignAtlasCtrl ctrl = eventSprite.gameObject.GetAddComponent<AssignAtlasCtrl>();
			AssignAtlasData data = new AssignAtlasData();
			data.path = GuiPathDefine.EVENTADROOT;
			data.atlasName = atlasName;
			data.spriteName = spriteName;
			data.cb = null;
			ctrl.SetAtlas(data);
		}

		/// <summary>
		/// This does nothing unless a subclass overrides it.
		/// </summary>
		public virtual void ShowContent(Game.Form.Row.EventDesignData data)
		{
		}
	}
}
