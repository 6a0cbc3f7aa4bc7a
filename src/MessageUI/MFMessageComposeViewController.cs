/*
 * Wraps the native text message compose screen through imported functions keyed by the object's
 * Uuid. The body, recipients and delegate properties read and write native state, and recipients
 * cross as strings from _Serializer. Completion is exposed as a DidFinish event backed by a lazily
 * created private delegate, installed as the native message compose delegate. Availability changes
 * surface as notification events through NSNotificationCenter, either per instance or for all
 * instances via the nested AllInstances class.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.MessageUI
{
	public class MFMessageComposeViewController : UINavigationController
	{
		public const string TextMessageAvailabilityKey = "__kMFMessageComposeViewControllerTextMessageAvailabilityKey";
		public const string MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification = "__kMFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification";


		[DllImport("__Internal")]
		protected extern static bool UP_MFMessageComposeViewController_canSendText();

		[DllImport("__Internal")]
		protected extern static string UP_MFMessageComposeViewController_get_body(string objUuid);

		[DllImport("__Internal")]
		protected extern static void UP_MFMessageComposeViewController_set_body(string objUuid, string value);

		[DllImport("__Internal")]
		protected extern static string UP_MFMessageComposeViewController_get_messageComposeDelegate(string objUuid);

		[DllImport("__Internal")]
		protected extern static void UP_MFMessageComposeViewController_set_messageComposeDelegate(string objUuid, string value);

		[DllImport("__Internal")]
		protected extern static string UP_MFMessageComposeViewController_get_recipients(string objUuid);

		[DllImport("__Internal")]
		protected extern static void UP_MFMessageComposeViewController_set_recipients(string objUuid, string value);


		/// <summary>
		/// Shared by all DidFinish subscribers on this controller and created on the first
		/// subscription.
		/// </summary>
		MFMessageComposeViewController._MFMessageComposeViewControllerDelegate _messageComposeDelegate;


		public MFMessageComposeViewController(_IosBaseClass._NewHelper helper) : base(helper) {}


		public MFMessageComposeViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("MFMessageComposeViewController", uuid);
		}


		/// <summary>
		/// Leaves _uuid null when native allocation returns null or an empty Uuid, so the wrapper
		/// has no native object behind it.
		/// </summary>
		public MFMessageComposeViewController() : base(_IosBaseClass._newHelper) {
			string uuid = UP_NSObject_alloc_init("MFMessageComposeViewController");
			if (uuid != null && uuid.Length > 0) {
				_Init("MFMessageComposeViewController", uuid);
			}
			else { 
				_uuid = null;
			}
		}


		static MFMessageComposeViewController() {
			// Reading this field forces _SocialInit's static initialization before this type is
			// used.
			if (_SocialInit._initialized) {}
		}


		public static bool InstancesRespondToSelector(string selectorName) {
			return NSObject.UP_NSObject_instancesRespondToSelector("MFMessageComposeViewController", selectorName);
		}


		public static bool ClassExists {
			get {
				return MFMessageComposeViewController.InstancesRespondToSelector("init");
			}
		}


		public static bool CanSendText() {
			return UP_MFMessageComposeViewController_canSendText();
		}


		public virtual string body {
			get {
				return UP_MFMessageComposeViewController_get_body(Uuid);
			}
			set {
				UP_MFMessageComposeViewController_set_body(Uuid, value);
			}
		}


		public virtual MFMessageComposeViewControllerDelegate messageComposeDelegate {
			get {
				string value = UP_MFMessageComposeViewController_get_messageComposeDelegate(Uuid);
				return _ObjectCache._Create(typeof(MFMessageComposeViewControllerDelegate), value) as MFMessageComposeViewControllerDelegate;
			}
			set {
				UP_MFMessageComposeViewController_set_messageComposeDelegate(Uuid, (value == null) ? "" : value.Uuid);
			}
		}


		public virtual object[] recipients {
			get {
				// The returned string is deserialized and cast with as, so anything other than an
				// object array comes back as null instead of throwing.
				return _Serializer._Deserialize(UP_MFMessageComposeViewController_get_recipients(Uuid)) as object[];
			}
			set {
				UP_MFMessageComposeViewController_set_recipients(Uuid, _Serializer._Serialize(value));
			}
		}



		public static class AllInstances
		{
			public static event System.EventHandler<NSNotificationEventArgs> TextMessageAvailabilityDidChange {
				add {
					// Passes null where the instance event passes this, so the observer is not
					// tied to one controller.
					NSNotificationCenter.DefaultCenter().AddObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, null, value);
				}
				remove {
					NSNotificationCenter.DefaultCenter().RemoveObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, null, value);
				}
			}
		}


		public event System.EventHandler<NSNotificationEventArgs> TextMessageAvailabilityDidChange {
			add {
				NSNotificationCenter.DefaultCenter().AddObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, this, value);
			}
			remove {
				NSNotificationCenter.DefaultCenter().RemoveObserver(MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification, this, value);
			}
		}


		public event System.EventHandler<NSNotificationEventArgs> AllNotifications {
			add {
				// Passes null as the notification name with this as the object, registering the
				// handler for this controller's notifications without filtering by name.
				NSNotificationCenter.DefaultCenter().AddObserver(null, this, value);
			}
			remove {
				NSNotificationCenter.DefaultCenter().RemoveObserver(null, this, value);
			}
		}


		/// <summary>
		/// Adding a handler installs the private delegate, displacing any delegate set through
		/// messageComposeDelegate. The comparison goes through the getter, so each add costs a
		/// native call and a cache lookup. Removing the last handler leaves the delegate installed
		/// with an empty handler list.
		/// </summary>
		public event System.EventHandler<DidFinishEventArgs> DidFinish {
			add {
				if (_messageComposeDelegate == null) {
					_messageComposeDelegate = new _MFMessageComposeViewControllerDelegate();
				}
				if (messageComposeDelegate != _messageComposeDelegate) {
					messageComposeDelegate = _messageComposeDelegate;
				}
				_messageComposeDelegate._DidFinishHandlers += value;
			}
			remove {
				if (_messageComposeDelegate != null) {
					_messageComposeDelegate._DidFinishHandlers -= value;
				}
			}
		}


		public class DidFinishEventArgs : System.EventArgs
		{
			public readonly MessageComposeResult result;


			public DidFinishEventArgs(MessageComposeResult result) {
				this.result = result;
			}
		}


		internal class _MFMessageComposeViewControllerDelegate : MFMessageComposeViewControllerDelegate
		{
			internal System.EventHandler<DidFinishEventArgs> _DidFinishHandlers;


			public _MFMessageComposeViewControllerDelegate() {}


			/// <summary>
			/// Implements the abstract callback by forwarding the result to subscribers with the
			/// controller as sender; it does nothing when there are none.
			/// </summary>
			public override void DidFinish(MFMessageComposeViewController controller, MessageComposeResult result) {
				if (_DidFinishHandlers != null) {
					_DidFinishHandlers(controller, new DidFinishEventArgs(result));
				}
			}
		}
	}
}
