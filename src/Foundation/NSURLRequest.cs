/*
 * Wraps a native URL request; its URL arrives as a Uuid and is turned into an NSURL wrapper.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// Managed proxy for a native URL request.
	/// </summary>
	public class NSURLRequest : NSObject
	{
		[DllImport("__Internal")]
		protected extern static string UP_NSURLRequest_get_URL(string objUuid);


		public NSURLRequest(_IosBaseClass._NewHelper helper) : base(helper) {}


		public NSURLRequest(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSURLRequest", uuid);
		}


		public virtual NSURL URL {
			get {
				// A null or empty Uuid gives null, and a Uuid already wrapped gives back that same
				// NSURL object.
				string value = UP_NSURLRequest_get_URL(Uuid);
				return _ObjectCache._Create(typeof(NSURL), value) as NSURL;
			}
		}
	}
}
