/*
 * Wraps a native activity (share) view controller by string handle, plus UIActivity, a set of
 * activity type identifiers. The two-array constructor serializes the items and the application
 * activities with _Serializer and passes them to a native alloc-init; a null or empty handle
 * leaves _uuid null. Setting completionHandler stores the action in _CallbackCache, and native
 * code later calls the bridge with an activity type string and a completed flag.
 * excludedActivityTypes round-trips through serialized text, and the static constructor forces
 * _SocialInit setup to run first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
    #pragma warning disable 109
    public class UIActivityViewController : UIViewController {
        #region extern methods
		[DllImport("__Internal")]
		protected static extern void UP_UIActivityViewController_set_completionHandler(string objUuid, string value);		
		[DllImport("__Internal")]
		protected static extern string UP_UIActivityViewController_get_excludedActivityTypes(string objUuid);		
		[DllImport("__Internal")]
		protected static extern void UP_UIActivityViewController_set_excludedActivityTypes(string objUuid, string value);		
		[DllImport("__Internal")]
		protected static extern string UP_UIActivityViewController_alloc_initWithActivityItems_applicationActivities_(string className, string activityItems, string applicationActivities);
		#endregion
        #pragma warning restore 109

        #region constructors
        public UIActivityViewController(_IosBaseClass._NewHelper helper) : base(helper) { } 
    
        public UIActivityViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
            _Init("UIActivityViewController", uuid);
        }
    
        public UIActivityViewController() : base(_IosBaseClass._newHelper) {
            string uuid = UP_NSObject_alloc_init("UIActivityViewController");
            if (uuid != null && uuid.Length > 0) {
                _Init("UIActivityViewController", uuid);
            }
            else {
                _uuid = null;
            }
        }

        public UIActivityViewController(object[] activityItems, object[] applicationActivities) : base(_IosBaseClass._newHelper) {
            // Both arrays are serialized to text before they cross to native code; an empty
            // returned handle leaves _uuid null.
            string uuid = UP_UIActivityViewController_alloc_initWithActivityItems_applicationActivities_("UIActivityViewController", _Serializer._Serialize(activityItems), _Serializer._Serialize(applicationActivities));
            if (uuid != null && uuid.Length > 0) {
                _Init("UIActivityViewController", uuid);
            }
            else {
                _uuid = null;
            }
        }
        #endregion

        /// <summary>
        /// Touching the field runs the static constructor of _SocialInit before any native call
        /// here.
        /// </summary>
        static UIActivityViewController() {
            { bool _temp = _SocialInit._initialized; } 
        }

        public static bool InstancesRespondToSelector(string selectorName) {
            return NSObject.UP_NSObject_instancesRespondToSelector("UIActivityViewController", selectorName);
        }

        /// <summary>
        /// True when instances answer init, which serves as a run-time test that the class is
        /// available.
        /// </summary>
        public static bool ClassExists {
            get { return InstancesRespondToSelector("init"); }
        }

        public virtual Action<string, bool> completionHandler {
            // Write-only. A null value sends an empty key; otherwise _CallbackCache keeps the
            // action, the bridge and the owner, and returns the key passed to native code.
            set { UP_UIActivityViewController_set_completionHandler(Uuid, (value == null ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set_completionHandler_value_callback), value, this))); }
        }

        private static object _set_completionHandler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
            Action<string, bool> _callback = _callbackGeneric as Action<string, bool>;
            var activityType = args["activityType"] as string;
            // Convert.ChangeType accepts the boxed value in whatever convertible type it arrives
            // as, so an int 1 becomes true. activityType stays null if the entry is not a string.
            var completed = (bool)Convert.ChangeType(args["completed"], typeof(bool));
            _callback(activityType, completed);
            return null;
        }

        public virtual object[] excludedActivityTypes {
            get {
                string ptr = UP_UIActivityViewController_get_excludedActivityTypes(Uuid);
                // Text that doesn't deserialize to an array comes back as null through the as
                // cast.
                return _Serializer._Deserialize(ptr) as object[];
            }
            set { UP_UIActivityViewController_set_excludedActivityTypes(Uuid, _Serializer._Serialize(value)); }
        }
    }

    /// <summary>
    /// Activity type identifier strings, for comparing with the completion handler's activityType
    /// or for listing in excludedActivityTypes.
    /// </summary>
    public static class UIActivity {
        public const string TypePrint = "com.apple.UIKit.activity.Print";
 
        public const string TypeAssignToContact = "com.apple.UIKit.activity.AssignToContact";
 
        public const string TypePostToFacebook = "com.apple.UIKit.activity.PostToFacebook";
 
        public const string TypeCopyToPasteboard = "com.apple.UIKit.activity.CopyToPasteboard";
 
        public const string TypePostToTwitter = "com.apple.UIKit.activity.PostToTwitter";
 
        public const string TypePostToWeibo = "com.apple.UIKit.activity.PostToWeibo";
 
        public const string TypeSaveToCameraRoll = "com.apple.UIKit.activity.SaveToCameraRoll";
 
        public const string TypeMail = "com.apple.UIKit.activity.Mail";

        public const string TypeMessage = "com.apple.UIKit.activity.Message";
    }
}
