using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// Managed proxy for a native URL.
	/// </summary>
	public class NSURL : NSObject
	{
		[DllImport("__Internal")]
		protected extern static string UP_NSURL_alloc_initWithString_(string className, string URLString);

		[DllImport("__Internal")]
		protected extern static string UP_NSURL_get_absoluteString(string objUuid);


		public NSURL(_IosBaseClass._NewHelper helper) : base(helper) {}


		public NSURL(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSURL", uuid);
		}


		/// <summary>
		/// A string the native side does not take as a URL leaves the proxy without a Uuid.
		/// </summary>
		public NSURL(string URLString) : base(_IosBaseClass._newHelper) {
			string uuid = UP_NSURL_alloc_initWithString_("NSURL", URLString);
			if (uuid != null && uuid.Length > 0) {
				_Init("NSURL", uuid);
			}
			else {
				_uuid = null;
			}
		}


		public virtual string absoluteString {
			get {
				return UP_NSURL_get_absoluteString(Uuid);
			}
		}
	}
}
