/*
 * Abstract base for objects that receive the text message compose screen's completion callback.
 * Because DidFinish is abstract, initialization always registers it with native code through
 * _CallbackCache. There is no override check or optional-selector list as in the mail delegate.
 * Native calls come back as a string-keyed dictionary, which a static method converts to a
 * controller wrapper and a MessageComposeResult before invoking the stored delegate.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.MessageUI
{
	public abstract class MFMessageComposeViewControllerDelegate : _IosBaseDelegate
	{
		[DllImport("__Internal")]
		protected extern static void UP_MFMessageComposeViewControllerDelegate_set__messageComposeViewController_didFinishWithResult__handler(string objUuid, string value);


		/// <summary>
		/// Holds the delegate handed to _CallbackCache, so this instance keeps its own reference to
		/// what it registered.
		/// </summary>
		System.Action<MFMessageComposeViewController, MessageComposeResult> _messageComposeViewController_didFinishWithResult__handler_ref;


		public abstract void DidFinish(MFMessageComposeViewController controller, MessageComposeResult result);


		public MFMessageComposeViewControllerDelegate() : base(_IosBaseClass._newHelper, "UP_MFMessageComposeViewControllerDelegate") {}


		protected MFMessageComposeViewControllerDelegate(_IosBaseClass._NewHelper helper, string className) : base(helper, className) {}


		static MFMessageComposeViewControllerDelegate() {
			if (_SocialInit._initialized) {}
		}


		protected override void _InitImplementedMethods() {
			base._InitImplementedMethods();
			_messageComposeViewController_didFinishWithResult__handler_ref = new System.Action<MFMessageComposeViewController, MessageComposeResult>(DidFinish);
			_messageComposeViewController_didFinishWithResult__handler = _messageComposeViewController_didFinishWithResult__handler_ref;
		}


		System.Action<MFMessageComposeViewController, MessageComposeResult> _messageComposeViewController_didFinishWithResult__handler {
			set {
				UP_MFMessageComposeViewControllerDelegate_set__messageComposeViewController_didFinishWithResult__handler(Uuid, (value == null) ? "" : _CallbackCache._Add(_set__messageComposeViewController_didFinishWithResult__handler_value_callback, value, this));
			}
		}


		static object _set__messageComposeViewController_didFinishWithResult__handler_value_callback(System.Delegate _callbackGeneric, Dictionary<string, object> args) {
			System.Action<MFMessageComposeViewController, MessageComposeResult> callback = _callbackGeneric as System.Action<MFMessageComposeViewController, MessageComposeResult>;
			MFMessageComposeViewController controllerObj = _ObjectCache._Create(typeof(MFMessageComposeViewController), args["controller"] as string) as MFMessageComposeViewController;
			// Enum.ToObject converts the boxed raw result and also accepts values the enum does
			// not name, rather than throwing.
			MessageComposeResult resultObj = (MessageComposeResult) System.Enum.ToObject(typeof(MessageComposeResult), args["result"]);

			callback(controllerObj, resultObj);
			// Returns null because the wrapped Action produces no value.
			return null;
		}
	}
}
