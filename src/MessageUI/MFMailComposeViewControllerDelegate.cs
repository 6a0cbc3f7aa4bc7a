/*
 * Base delegate for the mail compose screen that tells native code which callbacks a subclass
 * supplies and routes native calls back into C#. At initialization it checks whether DidFinish is
 * overridden. Only then does it register a callback through _CallbackCache and announce the
 * optional selector, so a plain instance registers nothing. Incoming calls arrive as a
 * string-keyed argument dictionary, which a static method turns back into wrapper objects.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.MessageUI
{
	public class MFMailComposeViewControllerDelegate : _IosBaseDelegate
	{
		[DllImport("__Internal")]
		protected extern static void UP_MFMailComposeViewControllerDelegate_set__mailComposeController_didFinishWithResult_error__handler(string objUuid, string value);


		System.Action<MFMailComposeViewController, MFMailComposeResult, NSError> _mailComposeController_didFinishWithResult_error__handler_ref;


		public MFMailComposeViewControllerDelegate() : base(_IosBaseClass._newHelper, "UP_MFMailComposeViewControllerDelegate") {}


		protected MFMailComposeViewControllerDelegate(_IosBaseClass._NewHelper helper, string className) : base(helper, className) {}


		static MFMailComposeViewControllerDelegate() {
			if (_SocialInit._initialized) {}
		}


		protected override void _InitImplementedMethods() {
			base._InitImplementedMethods();
			System.Type delType = typeof(MFMailComposeViewControllerDelegate);
			List<string> implementedList = new List<string>();

			// Binding DidFinish to a delegate resolves the most derived override, so DeclaringType
			// equals this base type only when no subclass overrides it. For
			// _MFMailComposeViewControllerDelegate it differs, and registration proceeds.
			if (new System.Action<MFMailComposeViewController, MFMailComposeResult, NSError>(DidFinish).Method.DeclaringType != delType) {
				_mailComposeController_didFinishWithResult_error__handler_ref = new System.Action<MFMailComposeViewController, MFMailComposeResult, NSError>(DidFinish);
				_mailComposeController_didFinishWithResult_error__handler = _mailComposeController_didFinishWithResult_error__handler_ref;
				implementedList.Add("mailComposeController:didFinishWithResult:error:");
			}
			if (implementedList.Count > 0) {
				UP_ProtocolBase_add_optionals(Uuid, _Serializer._Serialize(implementedList));
			}
		}


		public virtual void DidFinish(MFMailComposeViewController controller, MFMailComposeResult result, NSError error) {}


		System.Action<MFMailComposeViewController, MFMailComposeResult, NSError> _mailComposeController_didFinishWithResult_error__handler {
			set {
				// Null clears the native handler with an empty string. Otherwise _CallbackCache
				// stores the delegate with the static unpacking callback and returns the string
				// handed to native code.
				UP_MFMailComposeViewControllerDelegate_set__mailComposeController_didFinishWithResult_error__handler(Uuid, (value == null) ? "" : _CallbackCache._Add(_set__mailComposeController_didFinishWithResult_error__handler_value_callback, value, this));
			}
		}


		static object _set__mailComposeController_didFinishWithResult_error__handler_value_callback(System.Delegate _callbackGeneric, Dictionary<string, object> args) {
			System.Action<MFMailComposeViewController, MFMailComposeResult, NSError> callback = _callbackGeneric as System.Action<MFMailComposeViewController, MFMailComposeResult, NSError>;
			MFMailComposeViewController controllerObj = _ObjectCache._Create(typeof(MFMailComposeViewController), args["controller"] as string) as MFMailComposeViewController;
			// Enum.ToObject accepts the boxed integral value from the dictionary, so a result of 2
			// maps to Sent. A missing controller, result or error key throws KeyNotFoundException
			// from the indexer.
			MFMailComposeResult resultObj = (MFMailComposeResult) System.Enum.ToObject(typeof(MFMailComposeResult), args["result"]);
			NSError errorObj = _ObjectCache._Create(typeof(NSError), args["error"] as string) as NSError;

			callback(controllerObj, resultObj, errorObj);
			return null;
		}
	}
}
