using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	/// <summary>
	/// Managed proxy for a native image.
	/// </summary>
	public class UIImage : NSObject
	{
		[DllImport("__Internal")]
		protected extern static string UP_UIImage_alloc_initWithData_(string className, string data);


		public UIImage(_IosBaseClass._NewHelper helper) : base(helper) {}


		public UIImage(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("UIImage", uuid);
		}


		/// <summary>
		/// Data the native side cannot read as an image leaves the proxy without a Uuid.
		/// </summary>
		public UIImage(NSData data) : base(_IosBaseClass._newHelper) {
			string uuid = UP_UIImage_alloc_initWithData_("UIImage", (data == null) ? "" : data.Uuid);
			if (uuid != null && uuid.Length > 0) {
				_Init("UIImage", uuid);
			}
			else {
				_uuid = null;
			}
		}
	}
}
