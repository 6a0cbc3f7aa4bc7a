/*
 * A static constructor runs core setup, then (on a device only) the native social init and trial
 * check, and then sets _initialized to true.
 */
using System.Runtime.InteropServices;
using TELREVIK.Core;

#pragma warning disable 1591

namespace TELREVIK.iOS.Native.Internals
{
	internal class _SocialInit
	{
		internal static bool _initialized;

		[DllImport("__Internal")]
		private static extern
		bool UP_SocialXT_init();

		static _SocialInit()
		{
			_initialized = false;

			CoreXT._Init();

			if (CoreXT.IsDevice)
			{
				UP_SocialXT_init();
				CoreXT._CheckTrial();
			}

			_initialized = true;
		}
	}
}
