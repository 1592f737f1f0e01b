/*
 * Gives ScriptableObject-based objects empty virtual OnEnable and OnDestroy hooks to override.
 */
using UnityEngine;

public abstract class CBaseSmallObj : ScriptableObject {

	protected virtual void OnEnable() {
	}

	protected virtual void OnDestroy() {
	}

}
