using System.Runtime.InteropServices;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Base of the delegates a game subclasses: allocates the native delegate object that
	/// forwards the protocol's methods to the managed overrides.
	/// </summary>
	public class _IosBaseDelegate : _IosBaseClass
	{
		[DllImport("__Internal")]
		protected extern static void UP_ProtocolBase_add_optionals(string uuid, string selectorsJson);


		protected _IosBaseDelegate(_NewHelper helper, string nativeClassName) : base(helper) {
			string uuid = UP_NSObject_alloc_init(nativeClassName);
			if (uuid != null && uuid.Length > 0) {
				_Init(nativeClassName, uuid);
			}
			else {
				_uuid = null;
			}
			_InitImplementedMethods();
		}


		/// <summary>
		/// Subclasses hand the native object the methods they implement.
		/// </summary>
		protected virtual void _InitImplementedMethods() {}
	}
}
