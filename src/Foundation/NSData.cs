using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// Managed proxy for a native block of bytes.
	/// </summary>
	public class NSData : NSObject
	{
		[DllImport("__Internal")]
		protected extern static string UP_NSData_alloc_initWithBytes_length_(string className, byte[] bytes, int length);

		[DllImport("__Internal")]
		protected extern static int UP_NSData_get_length(string objUuid);

		[DllImport("__Internal")]
		protected extern static void UP_NSData_getBytes_length_(string objUuid, [Out] byte[] buffer, int length);


		public NSData(_IosBaseClass._NewHelper helper) : base(helper) {}


		public NSData(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSData", uuid);
		}


		/// <summary>
		/// Copies the bytes into a new native object.
		/// </summary>
		public NSData(byte[] bytes) : base(_IosBaseClass._newHelper) {
			string uuid = UP_NSData_alloc_initWithBytes_length_("NSData", bytes, (bytes == null) ? 0 : bytes.Length);
			if (uuid != null && uuid.Length > 0) {
				_Init("NSData", uuid);
			}
			else {
				_uuid = null;
			}
		}


		/// <summary>
		/// A copy of the native bytes.
		/// </summary>
		public virtual byte[] bytes {
			get {
				byte[] buffer = new byte[UP_NSData_get_length(Uuid)];
				UP_NSData_getBytes_length_(Uuid, buffer, buffer.Length);
				return buffer;
			}
		}
	}
}
