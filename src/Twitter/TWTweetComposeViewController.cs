/*
 * Wraps a native tweet-compose view controller held by a string handle. The static CanSendTweet
 * asks native code whether tweeting is possible. Instance methods add images or URLs, clear them,
 * or set the initial text, and each returns the native success flag. Setting completionHandler
 * registers the action in _CallbackCache; native code later calls the static bridge with a result
 * value that becomes a TWTweetComposeViewControllerResult. The static constructor forces
 * _SocialInit setup to run first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.Twitter
{
    #pragma warning disable 109
    public class TWTweetComposeViewController : UIViewController {
        #region extern methods
		[DllImport("__Internal")]
		protected static extern bool UP_TWTweetComposeViewController_canSendTweet();		
		[DllImport("__Internal")]
		protected static extern void UP_TWTweetComposeViewController_set_completionHandler(string objUuid, string value);		
		[DllImport("__Internal")]
		protected static extern bool UP_TWTweetComposeViewController_addImage_(string objUuid, string image);		
		[DllImport("__Internal")]
		protected static extern bool UP_TWTweetComposeViewController_addURL_(string objUuid, string url);		
		[DllImport("__Internal")]
		protected static extern bool UP_TWTweetComposeViewController_removeAllImages(string objUuid);		
		[DllImport("__Internal")]
		protected static extern bool UP_TWTweetComposeViewController_removeAllURLs(string objUuid);		
		[DllImport("__Internal")]
		protected static extern bool UP_TWTweetComposeViewController_setInitialText_(string objUuid, string text);
		#endregion
#pragma warning restore 109

        #region constructors
        public TWTweetComposeViewController(_IosBaseClass._NewHelper helper) : base(helper) { } 
    
        public TWTweetComposeViewController(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
            _Init("TWTweetComposeViewController", uuid);
        }
    
        /// <summary>
        /// A null or empty handle from alloc-init leaves _uuid null.
        /// </summary>
        public TWTweetComposeViewController() : base(_IosBaseClass._newHelper) {
            string uuid = UP_NSObject_alloc_init("TWTweetComposeViewController");
            if (uuid != null && uuid.Length > 0) {
                _Init("TWTweetComposeViewController", uuid);
            }
            else {
                _uuid = null;
            }
        }
        #endregion

        /// <summary>
        /// Forces the static constructor of _SocialInit, so native setup comes before any call
        /// here.
        /// </summary>
        static TWTweetComposeViewController() {
            { bool _temp = _SocialInit._initialized; } 
        }

        public static bool InstancesRespondToSelector(string selectorName) {
            return NSObject.UP_NSObject_instancesRespondToSelector("TWTweetComposeViewController", selectorName);
        }

        public static bool ClassExists {
            get { return InstancesRespondToSelector("init"); }
        }

        /// <summary>
        /// Static and needs no instance, so it can be checked before a controller is built.
        /// </summary>
        public static bool CanSendTweet() {
            return UP_TWTweetComposeViewController_canSendTweet();
        }

        public virtual Action<TWTweetComposeViewControllerResult> completionHandler {
            // Write-only. A null value sends an empty key; otherwise the action, the bridge and
            // this controller are stored in _CallbackCache and the key goes to native code.
            set { UP_TWTweetComposeViewController_set_completionHandler(Uuid, (value == null ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_set_completionHandler_value_callback), value, this))); }
        }

        private static object _set_completionHandler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
            Action<TWTweetComposeViewControllerResult> _callback = _callbackGeneric as Action<TWTweetComposeViewControllerResult>;
            // Enum.ToObject maps the boxed result, for example 1 to Done and 0 to Cancelled,
            // without rejecting other values.
            var result = ((TWTweetComposeViewControllerResult)Enum.ToObject(typeof(TWTweetComposeViewControllerResult), args["result"]));
            _callback(result);
            return null;
        }

        public virtual bool AddImage(UIImage image) {
            // A null image becomes an empty handle; the native bool reports whether the image was
            // added.
            return UP_TWTweetComposeViewController_addImage_(Uuid, (image == null ? "" : image.Uuid));
        }

        public virtual bool AddURL(NSURL url) {
            return UP_TWTweetComposeViewController_addURL_(Uuid, (url == null ? "" : url.Uuid));
        }

        public virtual bool RemoveAllImages() {
            return UP_TWTweetComposeViewController_removeAllImages(Uuid);
        }

        public virtual bool RemoveAllURLs() {
            return UP_TWTweetComposeViewController_removeAllURLs(Uuid);
        }

        /// <summary>
        /// The text is passed as is; the return value is the native success flag.
        /// </summary>
        public virtual bool SetInitialText(string text) {
            return UP_TWTweetComposeViewController_setInitialText_(Uuid, text);
        }
    }
}
