/*
 * Wraps a native social-service request object, which is reached through a string handle (Uuid)
 * over P/Invoke. Request builds the object natively from a service type, a method, a URL and
 * serialized parameters, and _ObjectCache turns the returned handle into a managed SLRequest. The
 * getters fetch handles or serialized text the same way. PerformRequest stores the managed handler
 * in _CallbackCache and passes its key to native code, which later calls the static bridge with
 * string handles that are rebuilt into NSData, NSHTTPURLResponse and NSError. The static
 * constructor reads _SocialInit._initialized so that the native social setup runs before any
 * native call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Social
{
    #pragma warning disable 109
    public class SLRequest : NSObject {
        #region extern methods
		[DllImport("__Internal")]
		protected static extern string UP_SLRequest_requestForServiceType_requestMethod_URL_parameters_(string serviceType, int requestMethod, string url, string parameters);		
		[DllImport("__Internal")]
		protected static extern string UP_SLRequest_get_account(string objUuid);		
		[DllImport("__Internal")]
		protected static extern void UP_SLRequest_set_account(string objUuid, string value);		
		[DllImport("__Internal")]
		protected static extern string UP_SLRequest_get_parameters(string objUuid);		
		[DllImport("__Internal")]
		protected static extern int UP_SLRequest_get_requestMethod(string objUuid);		
		[DllImport("__Internal")]
		protected static extern string UP_SLRequest_get_URL(string objUuid);		
		[DllImport("__Internal")]
		protected static extern void UP_SLRequest_addMultipartData_withName_type_filename_(string objUuid, string data, string name, string type, string filename);		
		[DllImport("__Internal")]
		protected static extern void UP_SLRequest_performRequestWithHandler_(string objUuid, string handler);		
		[DllImport("__Internal")]
		protected static extern string UP_SLRequest_preparedURLRequest(string objUuid);
		#endregion
        #pragma warning restore 109

#region Constants
		/// <summary>
		/// Service type identifiers to pass as serviceType to Request.
		/// </summary>
		public const string SLServiceTypeSinaWeibo = "com.apple.social.sinaweibo";
		public const string SLServiceTypeFacebook = "com.apple.social.facebook";
		public const string SLServiceTypeTwitter = "com.apple.social.twitter";
#endregion

        #region constructors
        public SLRequest(_IosBaseClass._NewHelper helper) : base(helper) { } 
    
        public SLRequest(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
            _Init("SLRequest", uuid);
        }
    
        /// <summary>
        /// Allocates a native instance by class name; a null or empty handle leaves _uuid null
        /// instead of calling _Init.
        /// </summary>
        public SLRequest() : base(_IosBaseClass._newHelper) {
            string uuid = UP_NSObject_alloc_init("SLRequest");
            if (uuid != null && uuid.Length > 0) {
                _Init("SLRequest", uuid);
            }
            else {
                _uuid = null;
            }
        }
        #endregion

        /// <summary>
        /// Reading _SocialInit._initialized forces that class's static constructor to run first, so
        /// native setup comes before any SLRequest native call; the value itself is thrown away.
        /// </summary>
        static SLRequest() {
            { bool _temp = _SocialInit._initialized; } 
        }

        public static bool InstancesRespondToSelector(string selectorName) {
            return NSObject.UP_NSObject_instancesRespondToSelector("SLRequest", selectorName);
        }

        /// <summary>
        /// True when native instances answer the init selector, which serves as a run-time test
        /// that the class exists.
        /// </summary>
        public static bool ClassExists {
            get { return InstancesRespondToSelector("init"); }
        }

        public static SLRequest Request(string serviceType, SLRequestMethod requestMethod, NSURL url, Dictionary<object, object> parameters) {
            // A null url is sent as an empty handle, requestMethod crosses as its int value (GET
            // 0, POST 1, DELETE 2), and parameters go as serialized text.
            string ptr = UP_SLRequest_requestForServiceType_requestMethod_URL_parameters_(serviceType, (int)requestMethod, (url == null ? "" : url.Uuid), _Serializer._Serialize(parameters));
            return _ObjectCache._Create(typeof(SLRequest), ptr) as SLRequest;
        }

        public virtual ACAccount account {
            get {
                string ptr = UP_SLRequest_get_account(Uuid);
                return _ObjectCache._Create(typeof(ACAccount), ptr) as ACAccount;
            }
            // A null value clears the account by sending an empty handle.
            set { UP_SLRequest_set_account(Uuid, (value == null ? "" : value.Uuid)); }
        }

        public virtual Dictionary<object, object> parameters {
            get {
                string ptr = UP_SLRequest_get_parameters(Uuid);
                // Native code returns serialized text; a result that isn't a dictionary yields
                // null through the as cast.
                return _Serializer._Deserialize(ptr) as Dictionary<object, object>;
            }
        }

        public virtual SLRequestMethod requestMethod {
            get {
                int value = UP_SLRequest_get_requestMethod(Uuid);
                // Casts the raw int back without checking, so an unknown native value becomes an
                // unnamed SLRequestMethod.
                return ((SLRequestMethod)(value));
            }
        }

        public virtual NSURL URL {
            get {
                string ptr = UP_SLRequest_get_URL(Uuid);
                return _ObjectCache._Create(typeof(NSURL), ptr) as NSURL;
            }
        }

        public virtual void AddMultipartData(NSData data, string name, string type, string filename) {
            UP_SLRequest_addMultipartData_withName_type_filename_(Uuid, (data == null ? "" : data.Uuid), name, type, filename);
        }

        public virtual void PerformRequest(Action<NSData, NSHTTPURLResponse, NSError> handler) {
            // A null handler is passed as an empty key; otherwise the handler, the static bridge
            // and this instance are stored in _CallbackCache, and the returned key goes to native
            // code.
            UP_SLRequest_performRequestWithHandler_(Uuid, (handler == null ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_performRequestWithHandler__handler_callback), handler, this)));
        }

        /// <summary>
        /// Invoked through _CallbackCache with the stored handler. Each args entry is a handle
        /// string that _ObjectCache turns into a managed object before the handler is called, and
        /// the method then returns null.
        /// </summary>
        private static object _performRequestWithHandler__handler_callback(Delegate _callbackGeneric, Dictionary<string, object> args) {
            Action<NSData, NSHTTPURLResponse, NSError> _callback = _callbackGeneric as Action<NSData, NSHTTPURLResponse, NSError>;
            var responseData = _ObjectCache._Create(typeof(NSData), args["responseData"] as string) as NSData;
            var urlResponse = _ObjectCache._Create(typeof(NSHTTPURLResponse), args["urlResponse"] as string) as NSHTTPURLResponse;
            var error = _ObjectCache._Create(typeof(NSError), args["error"] as string) as NSError;
            _callback(responseData, urlResponse, error);
            return null;
        }

        /// <summary>
        /// Returns the native request prepared for sending, wrapped from its handle by
        /// _ObjectCache.
        /// </summary>
        public virtual NSURLRequest PreparedURLRequest() {
            string ptr = UP_SLRequest_preparedURLRequest(Uuid);
            return _ObjectCache._Create(typeof(NSURLRequest), ptr) as NSURLRequest;
        }
    }
}
