/*
 * Declares a class with an empty constructor whose singleton base is parameterised on SceneGlobal
 * rather than on itself.
 */
namespace Game.Core.Scene
{
    using Game.Core.Common;

	/// <summary>
	/// 场景全局单例。
	/// 此为逻辑层的GameObject，所有子场景、工程特定GameObject都应放在此GameObject下。
	/// </summary>
    public class SceneGlobalSingleton : SingletonBase<SceneGlobal>
    {
		#region - constructor -
		
		public SceneGlobalSingleton()
		{
		}
		
		#endregion		
    }
}
