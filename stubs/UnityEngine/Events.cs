// Stands in for Unity's UnityEngine.Events: UnityAction and UnityEvent with run-time listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<UnityAction> listeners = new List<UnityAction>();

		public void RemoveAllListeners() { listeners.Clear(); }
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }

		// the listeners added before the call, in order
		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray())
				a();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }

		public new void RemoveAllListeners() { calls.Clear(); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> a in calls.ToArray())
				a(arg0);
		}
	}
}
