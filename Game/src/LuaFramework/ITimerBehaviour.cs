/*
 * Interface for a timer whose time moves forward only when TimerUpdate is called, which lets it
 * support pause and resume.
 */
namespace LuaFramework
{
	/**
	====================================================================
	功能:將timer升級成可支援Pause()、Resume()的接口

	描述:

	(ok)需讓該Timer行為能即時更新其時間
	====================================================================
	*/
	public interface ITimerBehaviour
	{
		void TimerUpdate();
	}
}
