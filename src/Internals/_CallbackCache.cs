using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Holds the managed handlers that native code calls back later. Native code gets an id;
	/// when it calls _Invoke with that id and the arguments as JSON, the entry's helper turns
	/// the arguments into typed values and calls the handler.
	/// </summary>
	internal static class _CallbackCache
	{
		public delegate object HelperDelegate(Delegate callback, Dictionary<string, object> args);


		/// <summary>
		/// The entry native code calls, with the id from _Add and the arguments as a JSON object.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate void _NativeEntry(string id, string argsJson);


		class _Entry
		{
			internal HelperDelegate helper;
			internal Delegate callback;
			internal object owner;
		}


		static readonly Dictionary<string, _Entry> _entries = new Dictionary<string, _Entry>();
		static int _lastId;


		/// <summary>
		/// Stores the handler with its helper and owner, which stay alive as long as native code
		/// may call them, and returns the id to hand to native code.
		/// </summary>
		internal static string _Add(HelperDelegate helper, Delegate callback, object owner) {
			lock (_entries) {
				string id = (++_lastId).ToString(CultureInfo.InvariantCulture);
				_entries[id] = new _Entry { helper = helper, callback = callback, owner = owner };
				return id;
			}
		}


		[MonoPInvokeCallback(typeof(_NativeEntry))]
		internal static void _Invoke(string id, string argsJson) {
			_Entry entry;
			lock (_entries) {
				if (id == null || !_entries.TryGetValue(id, out entry)) {
					return;
				}
			}
			Dictionary<string, object> args = new Dictionary<string, object>();
			Dictionary<object, object> parsed = _Serializer._Deserialize(argsJson) as Dictionary<object, object>;
			if (parsed != null) {
				foreach (KeyValuePair<object, object> pair in parsed) {
					args[(string)pair.Key] = pair.Value;
				}
			}
			entry.helper(entry.callback, args);
		}
	}


	/// <summary>
	/// Marks a method that native code calls back: a game built ahead of time, as on an iPhone,
	/// hands native code only methods that carry an attribute of this name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	internal sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) {}
	}
}
