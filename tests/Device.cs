using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using Xunit;

// The stand-in holds one device for the whole run, so the tests take it in turn.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The person at the screen and the system, played through the stand-in's own exports.
	/// </summary>
	internal static class Device
	{
		[DllImport("__Internal")]
		internal static extern void UPStub_finish(string uuid, string argsJson);

		[DllImport("__Internal")]
		internal static extern void UPStub_post(string name, string senderUuid, string userInfoJson);

		[DllImport("__Internal")]
		static extern string UPStub_describe(string uuid);

		/// <summary>
		/// What the library writes to standard error, from before its first use.
		/// </summary>
		internal static readonly StringWriter Stderr = new StringWriter();

		[ModuleInitializer]
		internal static void CaptureStderr() {
			Console.SetError(TextWriter.Synchronized(Stderr));
		}

		/// <summary>
		/// The fields the device holds for an object.
		/// </summary>
		internal static JObject Describe(string uuid) {
			return JObject.Parse(UPStub_describe(uuid));
		}
	}
}
