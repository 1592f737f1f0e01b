// Replacement for NGUI (not NGUI's code): the members of NGUI that the game calls, written from the game's callers,
// working headless on the stand-in engine. Global namespace, as NGUI has it.
// This file: EventDelegate, a call kept in a list (a C# delegate, or a target behaviour and a method name).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	/// <summary>Removed from its list the first time the list is executed.</summary>
	public bool oneShot;

	[NonSerialized] Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mCallback = null; }
	}

	public string methodName
	{
		get { return mMethodName; }
		set { mMethodName = value; mCallback = null; }
	}

	public bool isValid
	{
		get { return mCallback != null || (!ReferenceEquals(mTarget, null) && mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	public bool isEnabled
	{
		get
		{
			if (mCallback != null) return true;
			return mTarget != null && mTarget.enabled;
		}
	}

	public void Set(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		mMethodName = call != null ? call.Method.Name : null;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mCallback = null;
		mTarget = target;
		mMethodName = methodName;
	}

	public void Clear()
	{
		mCallback = null;
		mTarget = null;
		mMethodName = null;
	}

	/// <summary>Runs the call. False when there is nothing to run.</summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
		if (method == null)
		{
			Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
			return false;
		}
		// Every argument is a default here: the parameter's declared default value, otherwise zero
		// for a value type or null. NGUI's EventDelegate instead passes the values kept in its own
		// parameter list.
		ParameterInfo[] pars = method.GetParameters();
		object[] args = new object[pars.Length];
		for (int i = 0; i < pars.Length; ++i)
			args[i] = pars[i].HasDefaultValue ? pars[i].DefaultValue
				: (pars[i].ParameterType.IsValueType ? Activator.CreateInstance(pars[i].ParameterType) : null);
		try
		{
			method.Invoke(mTarget, args);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
		}
		return true;
	}

	static MethodInfo FindMethod(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
		{
			MethodInfo best = null;
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name != name) continue;
				if (best == null || m.GetParameters().Length < best.GetParameters().Length) best = m;
			}
			if (best != null) return best;
		}
		return null;
	}

	bool Matches(Callback call)
	{
		if (call == null) return false;
		if (mCallback != null) return mCallback.Equals(call);
		return mTarget != null && ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
	}

	bool Matches(EventDelegate other)
	{
		if (other == null) return false;
		if (ReferenceEquals(this, other)) return true;
		if (other.mCallback != null) return Matches(other.mCallback);
		if (mCallback != null) return false;
		return ReferenceEquals(mTarget, other.mTarget) && mTarget != null && mMethodName == other.mMethodName;
	}

	public override string ToString()
	{
		if (mCallback != null) return mCallback.Method.DeclaringType?.Name + "/" + mCallback.Method.Name;
		return mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : "(empty)";
	}

	// ---- lists ----

	/// <summary>Runs every delegate of the list once, in order; one-shot ones leave the list first.
	/// Delegates added while running wait for the next execution; removed ones are skipped.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null || list.Count == 0) return;
		EventDelegate[] snapshot = list.ToArray();
		for (int i = 0; i < snapshot.Length; ++i)
		{
			EventDelegate del = snapshot[i];
			if (del == null || !ContainsRef(list, del)) continue;
			if (del.oneShot) RemoveRef(list, del);
			del.Execute();
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].isValid) return true;
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		if (del != null) list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>Adds the callback unless the list already holds it (then that entry is answered).</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null || callback == null) return null;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Matches(callback)) return list[i];
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Matches(ev)) return;
		EventDelegate del = ev.mCallback != null ? new EventDelegate(ev.mCallback) : new EventDelegate(ev.mTarget, ev.mMethodName);
		del.oneShot = oneShot;
		list.Add(del);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	static bool ContainsRef(List<EventDelegate> list, EventDelegate del)
	{
		for (int i = 0; i < list.Count; ++i) if (ReferenceEquals(list[i], del)) return true;
		return false;
	}

	static void RemoveRef(List<EventDelegate> list, EventDelegate del)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			if (ReferenceEquals(list[i], del))
			{
				list.RemoveAt(i);
				return;
			}
		}
	}
}
