using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	/// <summary>
	/// Managed proxy for a native navigation controller, the base of the composers.
	/// </summary>
	public class UINavigationController : UIViewController
	{
		public UINavigationController(_IosBaseClass._NewHelper helper) : base(helper) {}


		public UINavigationController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("UINavigationController", uuid);
		}
	}
}
