/*
 * Wraps a native mail compose screen in a C# class whose methods mostly forward to imported native
 * functions. Each call passes the object's Uuid string. Wrapped arguments become their own Uuid
 * strings, and recipient arrays become strings produced by _Serializer. Completion reaches C#
 * through a private delegate object, which the DidFinish event creates on first subscription and
 * installs as the native mail compose delegate. The static CanSendMail and ClassExists checks need
 * no instance.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.MessageUI
{
	public enum MFMailComposeResult
	{
		/// <summary>
		/// The numbers, not the listing order, must match the native result codes. The delegate
		/// callback converts the raw value with Enum.ToObject, so a native 2 becomes Sent and 3
		/// becomes Failed.
		/// </summary>
		Cancelled = 0,
		Saved = 1,
		Failed = 3,
		Sent = 2
	};

	public enum MFMailComposeErrorCode
	{
		SendFailed = 1,
		SaveFailed = 0
	};


	public class MFMailComposeViewController : UINavigationController
	{
		public const string MFMailComposeErrorDomain = "MFMailComposeErrorDomain";


		[DllImport("__Internal")]
		protected extern static bool UP_MFMailComposeViewController_canSendMail();

		[DllImport("__Internal")]
		protected extern static string UP_MFMailComposeViewController_get_mailComposeDelegate(string objUuid);

		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewController_set_mailComposeDelegate(string objUuid, string value);

		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewController_addAttachmentData_mimeType_fileName_(string objUuid, string attachment, string mimeType, string filename);

		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewController_setBccRecipients_(string objUuid, string bccRecipients);

		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewController_setCcRecipients_(string objUuid, string ccRecipients);

		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewController_setMessageBody_isHTML_(string objUuid, string body, bool isHTML);

		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewController_setSubject_(string objUuid, string subject);

		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewController_setToRecipients_(string objUuid, string toRecipients);


		/// <summary>
		/// Created lazily by the first DidFinish subscription and reused afterwards, so every
		/// handler on this controller hangs off one delegate object.
		/// </summary>
		MFMailComposeViewController._MFMailComposeViewControllerDelegate _mailComposeDelegate;


		public MFMailComposeViewController(_IosBaseClass._NewHelper helper) : base(helper) {}


		public MFMailComposeViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
			_Init("MFMailComposeViewController", uuid);
		}


		/// <summary>
		/// Allocates and initializes a native object first; if that returns null or an empty Uuid,
		/// _uuid stays null and the wrapper has no native counterpart.
		/// </summary>
		public MFMailComposeViewController() : base(_IosBaseClass._newHelper) {
			string uuid = UP_NSObject_alloc_init("MFMailComposeViewController");
			if (uuid != null && uuid.Length > 0) {
				_Init("MFMailComposeViewController", uuid);
			}
			else { 
				_uuid = null;
			}
		}


		/// <summary>
		/// Reading _SocialInit._initialized forces that class's static initialization to run before
		/// this type is first used; the read itself is the whole effect.
		/// </summary>
		static MFMailComposeViewController() {
			if (_SocialInit._initialized) {}
		}


		public static bool InstancesRespondToSelector(string selectorName) {
			return NSObject.UP_NSObject_instancesRespondToSelector("MFMailComposeViewController", selectorName);
		}


		public static bool ClassExists {
			get {
				return MFMailComposeViewController.InstancesRespondToSelector("init");
			}
		}


		public static bool CanSendMail() {
			return UP_MFMailComposeViewController_canSendMail();
		}


		public virtual MFMailComposeViewControllerDelegate mailComposeDelegate {
			get {
				string value = UP_MFMailComposeViewController_get_mailComposeDelegate(Uuid);
				return _ObjectCache._Create(typeof(MFMailComposeViewControllerDelegate), value) as MFMailComposeViewControllerDelegate;
			}
			set {
				// A null delegate is sent to native code as an empty string in place of a Uuid.
				UP_MFMailComposeViewController_set_mailComposeDelegate(Uuid, (value == null) ? "" : value.Uuid);
			}
		}


		/// <summary>
		/// Subscribing replaces any delegate assigned through mailComposeDelegate with the private
		/// one, because add reinstalls it whenever the value read back differs. That read is a
		/// native call plus a cache lookup on every subscription. Removing handlers leaves the
		/// private delegate installed, so later callbacks still arrive and are dropped once no
		/// handlers remain.
		/// </summary>
		public event System.EventHandler<DidFinishEventArgs> DidFinish {
			add {
				if (_mailComposeDelegate == null) {
					_mailComposeDelegate = new _MFMailComposeViewControllerDelegate();
				}
				if (mailComposeDelegate != _mailComposeDelegate) {
					mailComposeDelegate = _mailComposeDelegate;
				}
				_mailComposeDelegate._DidFinishHandlers += value;
			}
			remove {
				if (_mailComposeDelegate != null) {
					_mailComposeDelegate._DidFinishHandlers -= value;
				}
			}
		}


		public virtual void AddAttachmentData(NSData attachment, string mimeType, string filename) {
			// A null attachment is sent as an empty string, while mimeType and filename go to
			// native code unchanged.
			UP_MFMailComposeViewController_addAttachmentData_mimeType_fileName_(Uuid, (attachment == null) ? "" : attachment.Uuid, mimeType, filename);
		}


		public virtual void SetBccRecipients(object[] bccRecipients) {
			// The array is flattened to a single string by _Serializer before crossing into native
			// code, as are the Cc and To lists.
			UP_MFMailComposeViewController_setBccRecipients_(Uuid, _Serializer._Serialize(bccRecipients));
		}


		public virtual void SetCcRecipients(object[] ccRecipients) {
			UP_MFMailComposeViewController_setCcRecipients_(Uuid, _Serializer._Serialize(ccRecipients));
		}


		public virtual void SetMessageBody(string body, bool isHTML) {
			UP_MFMailComposeViewController_setMessageBody_isHTML_(Uuid, body, isHTML);
		}


		public virtual void SetSubject(string subject) {
			UP_MFMailComposeViewController_setSubject_(Uuid, subject);
		}


		public virtual void SetToRecipients(object[] toRecipients) {
			UP_MFMailComposeViewController_setToRecipients_(Uuid, _Serializer._Serialize(toRecipients));
		}


		public class DidFinishEventArgs : System.EventArgs
		{
			public readonly MFMailComposeResult result;
			public readonly NSError error;


			public DidFinishEventArgs(MFMailComposeResult result, NSError error) {
				this.result = result;
				this.error = error;
			}
		}


		internal class _MFMailComposeViewControllerDelegate : MFMailComposeViewControllerDelegate
		{
			internal System.EventHandler<DidFinishEventArgs> _DidFinishHandlers;


			public _MFMailComposeViewControllerDelegate() {}


			/// <summary>
			/// Runs when the native screen finishes. With no subscribers it does nothing; otherwise
			/// it calls them with the controller as sender and the result and error packed into
			/// DidFinishEventArgs.
			/// </summary>
			public override void DidFinish(MFMailComposeViewController controller, MFMailComposeResult result, NSError error) {
				if (_DidFinishHandlers != null) {
					_DidFinishHandlers(controller, new DidFinishEventArgs(result, error));
				}
			}
		}
	}
}
