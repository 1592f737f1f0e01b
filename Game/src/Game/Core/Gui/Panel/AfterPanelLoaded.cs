/*
 * Sets what is done with a panel once it has loaded.
 */
namespace Game.Core.Gui.Panel
{
	internal enum AfterPanelLoaded
	{
		/// <summary>
		/// The value 0, dontDo, is the default.
		/// </summary>
		dontDo		= 0,
		switchPanel	= 1,
		activePanel	= 2,
		invisiblePanel	= 3
	}

}
