// Stand-in for the MessageKit messaging library (Prime31.MessageKit): observers of int keys, with or
// without a value.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31.MessageKit
{
	public static class MessageKit
	{
		internal static readonly Dictionary<int, List<Delegate>> observers = new Dictionary<int, List<Delegate>> ();

		internal static List<Delegate> Observers (int messageType)
		{
			List<Delegate> list;
			if (!observers.TryGetValue (messageType, out list)) {
				observers [messageType] = list = new List<Delegate> ();
			}
			return list;
		}

		public static void addObserver (int messageType, Action handler)
		{
			Observers (messageType).Add (handler);
		}

		public static void post (int messageType)
		{
			foreach (Action handler in Observers (messageType).OfType<Action> ().ToArray ()) {
				handler ();
			}
		}
	}

	public static class MessageKit<T>
	{
		public static void addObserver (int messageType, Action<T> handler)
		{
			MessageKit.Observers (messageType).Add (handler);
		}

		public static void removeObserver (int messageType, Action<T> handler)
		{
			MessageKit.Observers (messageType).Remove (handler);
		}

		public static void post (int messageType, T param)
		{
			foreach (Action<T> handler in MessageKit.Observers (messageType).OfType<Action<T>> ().ToArray ()) {
				handler (param);
			}
		}
	}
}
