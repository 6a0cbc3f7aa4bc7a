using System.Runtime.InteropServices;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Base of every wrapper: holds the Uuid of the native object that the wrapper stands for.
	/// </summary>
	public class _IosBaseClass
	{
		/// <summary>
		/// Marks the constructors that bind no native object by themselves.
		/// </summary>
		public class _NewHelper
		{
			internal _NewHelper() {}
		}


		public static readonly _NewHelper _newHelper = new _NewHelper();


		[DllImport("__Internal")]
		protected extern static string UP_NSObject_alloc_init(string className);


		protected string _uuid;


		public _IosBaseClass(_NewHelper helper) {}


		public string Uuid {
			get {
				return _uuid;
			}
		}


		/// <summary>
		/// Binds the wrapper to its native object and records it, so the same Uuid gives back
		/// this wrapper.
		/// </summary>
		protected void _Init(string className, string uuid) {
			_uuid = uuid;
			_ObjectCache._Add(uuid, this);
		}
	}
}
