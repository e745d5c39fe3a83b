// Stand-in for the NGUI toolkit: NGUITools (AddChild, SetActive, Destroy) and EventDelegate, the
// calls that the buttons, toggles and tweens run.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent, where the prefab sat (same local position and scale). The copy
	// is active if the prefab is.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = prefab.transform.localPosition;
		go.transform.localScale = prefab.transform.localScale;
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	public static void Destroy(Object obj)
	{
		Object.Destroy(obj);
	}
}

// A call that a button, toggle or tween runs: a method of a behaviour, found by name whatever its
// access, or a callback. The target is a field, so that Instantiate points a copied button at the
// copied behaviour.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// One argument of the method, in its order.
	[System.Serializable]
	public class Parameter
	{
		public object value;
	}

	public MonoBehaviour target;

	public string methodName;

	// One a parameter of the method; a missing value passes the parameter type's default.
	public Parameter[] parameters;

	// A callback that is not a behaviour's method (a lambda).
	Callback mCallback;

	public EventDelegate()
	{
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
		int count = Method().GetParameters().Length;
		parameters = new Parameter[count];
		for (int i = 0; i < count; i++)
			parameters[i] = new Parameter();
	}

	// A behaviour's method is kept as target and name, anything else as the callback.
	public EventDelegate(Callback call)
	{
		if (call.Target is MonoBehaviour)
		{
			target = (MonoBehaviour)call.Target;
			methodName = call.Method.Name;
			parameters = new Parameter[0];
		}
		else
		{
			mCallback = call;
		}
	}

	// The method named methodName on the target's class or its bases, with as many parameters as
	// `parameters` holds (any count while that is not set).
	MethodInfo Method()
	{
		for (System.Type type = target.GetType(); type != null; type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.Name == methodName && (parameters == null || method.GetParameters().Length == parameters.Length))
					return method;
			}
		}
		throw new System.MissingMethodException(target.GetType().Name + "." + methodName);
	}

	// Calls it; a method that returns an IEnumerator runs as a coroutine of its target. A destroyed
	// target is not called.
	public void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return;
		}
		if (target == null)
			return;
		MethodInfo method = Method();
		ParameterInfo[] info = method.GetParameters();
		object[] args = new object[info.Length];
		for (int i = 0; i < info.Length; i++)
		{
			if (parameters != null && i < parameters.Length && parameters[i].value != null)
				args[i] = parameters[i].value;
			else if (info[i].ParameterType.IsValueType)
				args[i] = System.Activator.CreateInstance(info[i].ParameterType);
		}
		object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		if (result is IEnumerator)
			target.StartCoroutine((IEnumerator)result);
	}

	// The list then holds del alone.
	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		Set(list, del);
		return del;
	}

	// Runs each of the list, in order.
	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++)
			list[i].Execute();
	}
}
