/*
 * Wraps a native HTTP response by its Uuid; statusCode asks native code on every read.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// Managed proxy for the response to an HTTP request.
	/// </summary>
	public class NSHTTPURLResponse : NSObject
	{
		[DllImport("__Internal")]
		protected extern static int UP_NSHTTPURLResponse_get_statusCode(string objUuid);


		public NSHTTPURLResponse(_IosBaseClass._NewHelper helper) : base(helper) {}


		/// <summary>
		/// _ObjectCache._Create reaches this (helper, uuid) constructor by reflection, and _Init
		/// then records the wrapper.
		/// </summary>
		public NSHTTPURLResponse(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSHTTPURLResponse", uuid);
		}


		public virtual int statusCode {
			get {
				return UP_NSHTTPURLResponse_get_statusCode(Uuid);
			}
		}
	}
}
