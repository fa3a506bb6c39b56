// Stand-in for the NGUI UI toolkit: EventDelegate. Written from the project's callers; not NGUI's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

// A handler wired to a widget: a callback, or a method of a target found by name (public or not).
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	// Passed to the method (e.g. the clicked GameObject); unused by a method that takes none.
	public object[] parameters;
	Callback m_callback;

	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
	public EventDelegate(Callback call) { m_callback = call; }

	public void Execute()
	{
		if (m_callback != null)
		{
			m_callback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName))
			return;
		object[] args = parameters ?? new object[0];
		// The method of that name, preferring the overload that takes as many arguments as given.
		MethodInfo method = null;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == methodName && (method == null || m.GetParameters().Length == args.Length && method.GetParameters().Length != args.Length))
					method = m;
		if (method == null)
			throw new MissingMethodException(target.GetType().Name, methodName);
		ParameterInfo[] ps = method.GetParameters();
		object[] call = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
			call[i] = i < args.Length ? args[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
		try
		{
			method.Invoke(target, call);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate d in list.ToArray())
			if (d != null)
				d.Execute();
	}
}
