using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	/// <summary>
	/// Managed proxy for a native view controller, the base of the sheets and composers.
	/// </summary>
	public class UIViewController : NSObject
	{
		public UIViewController(_IosBaseClass._NewHelper helper) : base(helper) {}


		public UIViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("UIViewController", uuid);
		}
	}
}
