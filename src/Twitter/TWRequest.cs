/*
 * Wraps a native Twitter request object addressed by a string handle (Uuid). It is built by a
 * constructor that takes a URL, parameters and a method, rather than by a static factory. The
 * getters fetch handles or serialized text from native code and rebuild managed objects through
 * _ObjectCache or _Serializer. PerformRequest stores the handler in _CallbackCache and hands its
 * key to native code, which later calls the static bridge with handles for the response data, the
 * HTTP response and the error. The static constructor touches _SocialInit._initialized so that the
 * native social setup runs first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Twitter
{
    #pragma warning disable 109
    public class TWRequest : NSObject {
        #region extern methods
		[DllImport("__Internal")]
		protected static extern string UP_TWRequest_get_account(string objUuid);		
		[DllImport("__Internal")]
		protected static extern void UP_TWRequest_set_account(string objUuid, string value);		
		[DllImport("__Internal")]
		protected static extern string UP_TWRequest_get_parameters(string objUuid);		
		[DllImport("__Internal")]
		protected static extern int UP_TWRequest_get_requestMethod(string objUuid);		
		[DllImport("__Internal")]
		protected static extern string UP_TWRequest_get_URL(string objUuid);		
		[DllImport("__Internal")]
		protected static extern void UP_TWRequest_addMultiPartData_withName_type_(string objUuid, string data, string name, string type);		
		[DllImport("__Internal")]
		protected static extern string UP_TWRequest_alloc_initWithURL_parameters_requestMethod_(string className, string url, string parameters, int requestMethod);		
		[DllImport("__Internal")]
		protected static extern void UP_TWRequest_performRequestWithHandler_(string objUuid, string handler);		
		[DllImport("__Internal")]
		protected static extern string UP_TWRequest_signedURLRequest(string objUuid);
		#endregion
        #pragma warning restore 109

        #region constructors
        public TWRequest(_IosBaseClass._NewHelper helper) : base(helper) { } 
    
        public TWRequest(_IosBaseClass._NewHelper helper, string uuid) : base(helper) {
            _Init("TWRequest", uuid);
        }
    
        /// <summary>
        /// Plain native alloc-init; a null or empty handle leaves this wrapper with _uuid null.
        /// </summary>
        public TWRequest() : base(_IosBaseClass._newHelper) {
            string uuid = UP_NSObject_alloc_init("TWRequest");
            if (uuid != null && uuid.Length > 0) {
                _Init("TWRequest", uuid);
            }
            else {
                _uuid = null;
            }
        }

        public TWRequest(NSURL url, Dictionary<object, object> parameters, TWRequestMethod requestMethod) : base(_IosBaseClass._newHelper) {
            // A null url becomes an empty handle, parameters are serialized to text, and the
            // method crosses as its int (GET 0, POST 1, DELETE 2). An empty returned handle leaves
            // _uuid null.
            string uuid = UP_TWRequest_alloc_initWithURL_parameters_requestMethod_("TWRequest", (url == null ? "" : url.Uuid), _Serializer._Serialize(parameters), (int)requestMethod);
            if (uuid != null && uuid.Length > 0) {
                _Init("TWRequest", uuid);
            }
            else {
                _uuid = null;
            }
        }
        #endregion

        /// <summary>
        /// Reading the field forces the static constructor of _SocialInit, so native init runs
        /// before any TWRequest call.
        /// </summary>
        static TWRequest() {
            { bool _temp = _SocialInit._initialized; } 
        }

        public static bool InstancesRespondToSelector(string selectorName) {
            return NSObject.UP_NSObject_instancesRespondToSelector("TWRequest", selectorName);
        }

        /// <summary>
        /// Checks whether instances respond to init, as a run-time test that the class exists.
        /// </summary>
        public static bool ClassExists {
            get { return InstancesRespondToSelector("init"); }
        }

        public virtual ACAccount account {
            get {
                string ptr = UP_TWRequest_get_account(Uuid);
                return _ObjectCache._Create(typeof(ACAccount), ptr) as ACAccount;
            }
            // A null value sends an empty handle, which clears the account.
            set { UP_TWRequest_set_account(Uuid, (value == null ? "" : value.Uuid)); }
        }

        public virtual Dictionary<object, object> parameters {
            get {
                string ptr = UP_TWRequest_get_parameters(Uuid);
                // Deserialized text that isn't a dictionary comes back as null through the as
                // cast.
                return _Serializer._Deserialize(ptr) as Dictionary<object, object>;
            }
        }

        public virtual TWRequestMethod requestMethod {
            get {
                int value = UP_TWRequest_get_requestMethod(Uuid);
                // Unchecked cast: an int with no named member still yields a TWRequestMethod
                // value.
                return ((TWRequestMethod)(value));
            }
        }

        public virtual NSURL URL {
            get {
                string ptr = UP_TWRequest_get_URL(Uuid);
                return _ObjectCache._Create(typeof(NSURL), ptr) as NSURL;
            }
        }

        public virtual void AddMultiPartData(NSData data, string name, string type) {
            // Null data is passed as an empty handle; name and type go to native code unchanged.
            UP_TWRequest_addMultiPartData_withName_type_(Uuid, (data == null ? "" : data.Uuid), name, type);
        }

        public virtual void PerformRequest(Action<NSData, NSHTTPURLResponse, NSError> handler) {
            // A null handler sends an empty key; otherwise _CallbackCache stores the handler, the
            // bridge and the owner, and returns the key that native code will use.
            UP_TWRequest_performRequestWithHandler_(Uuid, (handler == null ? "" : _CallbackCache._Add(new _CallbackCache.HelperDelegate(_performRequestWithHandler__handler_callback), handler, this)));
        }

        /// <summary>
        /// Rebuilds the three response objects from the handle strings in args through
        /// _ObjectCache, then calls the stored handler and returns null.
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
        /// Returns the native signed request, wrapped from its handle.
        /// </summary>
        public virtual NSURLRequest SignedURLRequest() {
            string ptr = UP_TWRequest_signedURLRequest(Uuid);
            return _ObjectCache._Create(typeof(NSURLRequest), ptr) as NSURLRequest;
        }
    }
}
