/*
 * Wraps a native error by its Uuid; code and domain are each fetched from native code on every
 * read, so nothing is cached on the managed side.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// Managed proxy for a native error: a code within a domain.
	/// </summary>
	public class NSError : NSObject
	{
		[DllImport("__Internal")]
		protected extern static int UP_NSError_get_code(string objUuid);

		[DllImport("__Internal")]
		protected extern static string UP_NSError_get_domain(string objUuid);


		public NSError(_IosBaseClass._NewHelper helper) : base(helper) {}


		/// <summary>
		/// This is the constructor _ObjectCache._Create calls by reflection for a Uuid that has no
		/// live wrapper.
		/// </summary>
		public NSError(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("NSError", uuid);
		}


		public virtual int code {
			get {
				return UP_NSError_get_code(Uuid);
			}
		}


		public virtual string domain {
			get {
				return UP_NSError_get_domain(Uuid);
			}
		}
	}
}
