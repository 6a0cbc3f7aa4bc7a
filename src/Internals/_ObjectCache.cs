using System;
using System.Collections.Generic;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Maps each native Uuid to the one wrapper that stands for it, while that wrapper is alive.
	/// </summary>
	internal static class _ObjectCache
	{
		static readonly Dictionary<string, WeakReference> _wrappers = new Dictionary<string, WeakReference>();


		internal static void _Add(string uuid, _IosBaseClass obj) {
			if (uuid == null) {
				return;
			}
			lock (_wrappers) {
				_wrappers[uuid] = new WeakReference(obj);
			}
		}


		/// <summary>
		/// Null or "" gives null; a Uuid already wrapped gives that wrapper; else a new wrapper
		/// of the given type, made through its (_NewHelper, string uuid) constructor.
		/// </summary>
		internal static object _Create(Type type, string uuid) {
			if (uuid == null || uuid.Length == 0) {
				return null;
			}
			lock (_wrappers) {
				WeakReference known;
				if (_wrappers.TryGetValue(uuid, out known)) {
					object obj = known.Target;
					if (obj != null) {
						return obj;
					}
				}
			}
			return Activator.CreateInstance(type, _IosBaseClass._newHelper, uuid);
		}
	}
}
