/*
 * Wraps the native social compose screen through imported functions keyed by the object's Uuid.
 * Instances can come from the static ComposeViewController factory, which asks native code for a
 * controller for a service type string and maps the returned Uuid to a wrapper via _ObjectCache;
 * IsAvailable can be checked first. Content methods pass images and URLs as their Uuid strings and
 * return the native boolean result. Completion is delivered through a write-only completionHandler
 * registered in _CallbackCache.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.Social
{
	public class SLComposeViewController : UIViewController
	{
		[DllImport("__Internal")]
		protected extern static string UP_SLComposeViewController_composeViewControllerForServiceType_(string serviceType);

		[DllImport("__Internal")]
		protected extern static bool UP_SLComposeViewController_isAvailableForServiceType_(string serviceType);

		[DllImport("__Internal")]
		protected extern static void UP_SLComposeViewController_set_completionHandler(string objUuid, string value);

		[DllImport("__Internal")]
		protected extern static string UP_SLComposeViewController_get_serviceType(string objUuid);

		[DllImport("__Internal")]
		protected extern static bool UP_SLComposeViewController_addImage_(string objUuid, string image);

		[DllImport("__Internal")]
		protected extern static bool UP_SLComposeViewController_addURL_(string objUuid, string url);

		[DllImport("__Internal")]
		protected extern static bool UP_SLComposeViewController_removeAllImages(string objUuid);

		[DllImport("__Internal")]
		protected extern static bool UP_SLComposeViewController_removeAllURLs(string objUuid);

		[DllImport("__Internal")]
		protected extern static bool UP_SLComposeViewController_setInitialText_(string objUuid, string text);


		public SLComposeViewController(_IosBaseClass._NewHelper helper) : base(helper) {}


		public SLComposeViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("SLComposeViewController", uuid);
		}


		/// <summary>
		/// Allocates directly with alloc and init; a null or empty Uuid leaves _uuid null and the
		/// wrapper without a native object.
		/// </summary>
		public SLComposeViewController() : base(_IosBaseClass._newHelper) {
			string uuid = UP_NSObject_alloc_init("SLComposeViewController");
			if (uuid != null && uuid.Length > 0) {
				_Init("SLComposeViewController", uuid);
			}
			else { 
				_uuid = null;
			}
		}


		static SLComposeViewController() {
			if (_SocialInit._initialized) {}
		}


		public static bool InstancesRespondToSelector(string selectorName) {
			return NSObject.UP_NSObject_instancesRespondToSelector("SLComposeViewController", selectorName);
		}


		public static bool ClassExists {
			get {
				return SLComposeViewController.InstancesRespondToSelector("init");
			}
		}


		public static SLComposeViewController ComposeViewController(string serviceType) {
			string value = UP_SLComposeViewController_composeViewControllerForServiceType_(serviceType);
			// The as cast yields null when the cache returns an object of another type.
			return _ObjectCache._Create(typeof(SLComposeViewController), value) as SLComposeViewController;
		}


		public static bool IsAvailable(string serviceType) {
			return UP_SLComposeViewController_isAvailableForServiceType_(serviceType);
		}


		/// <summary>
		/// Write-only. Setting null clears the native handler by sending an empty string, and a new
		/// value is stored in _CallbackCache with the unpacking callback below.
		/// </summary>
		public virtual System.Action<SLComposeViewControllerResult> completionHandler {
			set {
				UP_SLComposeViewController_set_completionHandler(Uuid, (value == null) ? "" : _CallbackCache._Add(_set_completionHandler_value_callback, value, this));
			}
		}


		static object _set_completionHandler_value_callback(System.Delegate _callbackGeneric, Dictionary<string, object> args) {
			System.Action<SLComposeViewControllerResult> callback = _callbackGeneric as System.Action<SLComposeViewControllerResult>;
			// The args dictionary must hold a result entry; Enum.ToObject turns its boxed integral
			// value into SLComposeViewControllerResult.
			SLComposeViewControllerResult resultObj = (SLComposeViewControllerResult) System.Enum.ToObject(typeof(SLComposeViewControllerResult), args["result"]);

			callback(resultObj);
			return null;
		}


		public virtual string serviceType {
			get {
				return UP_SLComposeViewController_get_serviceType(Uuid);
			}
		}


		public virtual bool AddImage(UIImage image) {
			// A null image is sent as an empty string and the native boolean result is returned as
			// is; AddURL treats a null URL the same way.
			return UP_SLComposeViewController_addImage_(Uuid, (image == null) ? "" : image.Uuid);
		}


		public virtual bool AddURL(NSURL url) {
			return UP_SLComposeViewController_addURL_(Uuid, (url == null) ? "" : url.Uuid);
		}


		public virtual bool RemoveAllImages() {
			return UP_SLComposeViewController_removeAllImages(Uuid);
		}


		public virtual bool RemoveAllURLs() {
			return UP_SLComposeViewController_removeAllURLs(Uuid);
		}


		public virtual bool SetInitialText(string text) {
			return UP_SLComposeViewController_setInitialText_(Uuid, text);
		}
	}
}
