/*
 * Drives a loading screen, covering progress and fly-in and fly-out.
 */
using UnityEngine;

namespace Game.Core.Gui.Interface
{
	public interface ILoadingBehavior
	{

		void UpdateProgressBar(float progress);

		void DoFlyIn();

		void DoFlyOut();

		/// <summary>
		/// The wait methods return a bool, so they can be polled.
		/// </summary>
		bool WaitFlyedIn();

		bool WaitFlyedOut();

		bool RunDone();

	}
}
