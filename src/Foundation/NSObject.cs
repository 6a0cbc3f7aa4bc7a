using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// Managed proxy for the root class of the native objects.
	/// </summary>
	public class NSObject : _IosBaseClass
	{
		[DllImport("__Internal")]
		protected extern static bool UP_NSObject_instancesRespondToSelector(string className, string selectorName);


		public NSObject(_IosBaseClass._NewHelper helper) : base(helper) {}


		public NSObject(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSObject", uuid);
		}


		/// <summary>
		/// Forces the shared initialiser before any native call of a subclass.
		/// </summary>
		static NSObject() {
			if (_SocialInit._initialized) {}
		}
	}
}
