// Stand-in for UnityEngine.Events: actions and events with runtime listeners and with the
// persistent listeners that a scene sets in the inspector. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 _arg0);
	public delegate void UnityAction<T0, T1>(T0 _arg0, T1 _arg1);

	public abstract class UnityEventBase
	{
		readonly List<Tuple<Object, string, object[]>> persistent = new List<Tuple<Object, string, object[]>>();
		protected readonly List<Delegate> calls = new List<Delegate>();

		public void RemoveAllListeners() { calls.Clear(); }

		// What the inspector sets: a public method of an object, with the inspector's argument if it
		// takes one, kept (and pointed at the copy) when the object is instantiated;
		// RemoveAllListeners leaves it, as in Unity
		public void AddPersistentListener(Object _target, string _methodName, params object[] _arguments)
		{
			persistent.Add(Tuple.Create(_target, _methodName, _arguments));
		}

		internal UnityEventBase CopyFor(Dictionary<Object, Object> _map)
		{
			UnityEventBase lCopy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (var lCall in persistent) lCopy.AddPersistentListener((Object)Object.Remap(lCall.Item1, _map), lCall.Item2, lCall.Item3);
			return lCopy;
		}

		protected void InvokeAll(params object[] _args)
		{
			foreach (var lCall in persistent.ToList())
			{
				if (!lCall.Item1) continue;
				object[] lArgs = lCall.Item3.Length > 0 ? lCall.Item3 : _args;
				MethodInfo lMethod = lCall.Item1.GetType().GetMethods().First(m => m.Name == lCall.Item2 && m.GetParameters().Length == lArgs.Length);
				try { lMethod.Invoke(lCall.Item1, lArgs); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			foreach (Delegate lCall in calls.ToList()) lCall.DynamicInvoke(_args);
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction _call) { calls.Add(_call); }
		public void Invoke() { InvokeAll(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> _call) { calls.Add(_call); }
		public void Invoke(T0 _arg0) { InvokeAll(_arg0); }
	}

	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> _call) { calls.Add(_call); }
		public void Invoke(T0 _arg0, T1 _arg1) { InvokeAll(_arg0, _arg1); }
	}
}
