using System;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.Core
{
	/// <summary>
	/// The core's one-time setup and the checks every module runs at start.
	/// </summary>
	public static class CoreXT
	{
		[DllImport("__Internal")]
		private static extern void UP_CoreXT_init(_CallbackCache._NativeEntry callbackEntry);

		[DllImport("__Internal")]
		private static extern bool UP_CoreXT_isTrial();


		static readonly object _lock = new object();
		static bool _initialized;
		static bool _isDevice;
		static bool _trialChecked;

		// Kept here so the entry that native code holds is never collected.
		static _CallbackCache._NativeEntry _callbackEntry;


		/// <summary>
		/// True when the native iOS layer is there to call.
		/// </summary>
		public static bool IsDevice {
			get {
				return _isDevice;
			}
		}


		/// <summary>
		/// Hands native code the entry through which it calls back, once. Where the native layer
		/// is missing, IsDevice stays false.
		/// </summary>
		public static void _Init() {
			lock (_lock) {
				if (_initialized) {
					return;
				}
				_initialized = true;
				_callbackEntry = _CallbackCache._Invoke;
				try {
					UP_CoreXT_init(_callbackEntry);
					_isDevice = true;
				}
				catch (DllNotFoundException) {
				}
				catch (EntryPointNotFoundException) {
				}
			}
		}


		/// <summary>
		/// Asks the native layer whether this build is a trial; a trial says so on standard error,
		/// once per start, and goes on working.
		/// </summary>
		public static void _CheckTrial() {
			lock (_lock) {
				if (_trialChecked) {
					return;
				}
				_trialChecked = true;
			}
			if (UP_CoreXT_isTrial()) {
				Console.Error.WriteLine("Social plug-in: this is a trial build.");
			}
		}
	}
}
