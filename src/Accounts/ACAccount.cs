using System;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Accounts
{
	/// <summary>
	/// A typical account on the device storing the user name and password information.
	/// </summary>
	public class ACAccount
		: NSObject
	{
		/// <summary>
		/// Every native entry point takes the object's Uuid string as its handle, so a wrapper
		/// whose native allocation failed passes a null Uuid to each of them.
		/// </summary>
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_get_accountDescription")]
		protected static extern string UP_ACAccount_get_accountDescription (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_set_accountDescription")]
		protected static extern void UP_ACAccount_set_accountDescription (string objUuid, string value);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_get_accountType")]
		protected static extern string UP_ACAccount_get_accountType (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_set_accountType")]
		protected static extern void UP_ACAccount_set_accountType (string objUuid, string value);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_get_credential")]
		protected static extern string UP_ACAccount_get_credential (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_set_credential")]
		protected static extern void UP_ACAccount_set_credential (string objUuid, string value);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_get_identifier")]
		protected static extern string UP_ACAccount_get_identifier (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_get_username")]
		protected static extern string UP_ACAccount_get_username (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_set_username")]
		protected static extern void UP_ACAccount_set_username (string objUuid, string value);
		
		/// <summary>
		/// Returns the Uuid of the new native object, or null or empty when allocation fails; the
		/// constructors treat both as failure.
		/// </summary>
		[DllImport ("__Internal", EntryPoint="UP_ACAccount_alloc_initWithAccountType_")]
		protected static extern string UP_ACAccount_alloc_initWithAccountType_ (string className, string type);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccount"/> class without allocating a native object.
		/// Internal only.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		public ACAccount (_IosBaseClass._NewHelper helper)
			: base (helper)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccount"/> class with a preallocated uuid.
		/// Internal only -- call the constructor that takes no params instead.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		/// <param name='uuid'>
		/// Uuid of the object.
		/// </param>
		public ACAccount (_IosBaseClass._NewHelper helper, String uuid)
			: base (helper)
		{
			// The Uuid is bound as given and is not checked for null or empty, unlike the
			// allocating constructors.
			_Init ("ACAccount", uuid);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccount"/> class.
		/// </summary>
		public ACAccount ()
			: base (_IosBaseClass._newHelper)
		{
			var o = _IosBaseClass.UP_NSObject_alloc_init ("ACAccount");
			if (o != null && o.Length > 0) {
				_Init ("ACAccount", o);
			} else {
				// A failed allocation leaves the wrapper with no native object, so every later
				// property call goes out with a null Uuid.
				_uuid = null;
			}
		}
		
		
		/// <summary>
		/// Creates an account of the specified type.
		/// </summary>
		/// <param name='type'>
		/// The type of account to create.
		/// </param>
		public ACAccount (ACAccountType type)
			: base (_IosBaseClass._newHelper)
		{
			// A null type is sent as an empty Uuid, which is how every call in these files passes
			// a missing object reference.
			var o = UP_ACAccount_alloc_initWithAccountType_ ("ACAccount", type == null ? "" : ((_IosBaseClass)type).Uuid);
			if (o != null && o.Length > 0) {
				_Init ("ACAccount", o);
			} else {
				_uuid = null;
			}
		}
		
		/// <summary>
		/// Reading the flag forces the social plugin's static setup to run before any native call
		/// of this class.
		/// </summary>
		static ACAccount ()
		{
			// Touching the flag makes sure the social plugin is initialized.
			if (_SocialInit._initialized) {
			}
		}
		
		/// <summary>
		/// Checks if instances of this class respond to a particular selector.
		/// </summary>
		/// <returns>
		/// True if instances respond to the selector.
		/// </returns>
		/// <param name='selectorName'>
		/// A selector name.
		/// </param>
		public static new bool InstancesRespondToSelector (string selectorName)
		{
			return NSObject.UP_NSObject_instancesRespondToSelector ("ACAccount", selectorName);
		}
		
		/// <summary>
		/// Checks if the class exists on this platform.
		/// </summary>
		public static new bool ClassExists {
			// Asking whether instances answer "init" tells whether the native class is present at
			// all on the running system.
			get { return InstancesRespondToSelector ("init"); }
		}
		
		//
		// Properties
		//
		public virtual string accountDescription {
			get {
				return UP_ACAccount_get_accountDescription (Uuid);
			}
			set {
				UP_ACAccount_set_accountDescription (Uuid, value);
			}
		}
		
		public virtual ACAccountType accountType {
			get {
				// The native side returns a Uuid, and the object cache turns it into a typed
				// wrapper.
				var obj = UP_ACAccount_get_accountType (Uuid);
				return _ObjectCache._Create(typeof(ACAccountType), obj) as ACAccountType;
			}
			set {
				UP_ACAccount_set_accountType (Uuid, value == null ? "" : ((_IosBaseClass)value).Uuid);
			}
		}
		
		public virtual ACAccountCredential credential {
			get {
				var obj = UP_ACAccount_get_credential (Uuid);
				return _ObjectCache._Create(typeof(ACAccountCredential), obj) as ACAccountCredential;
			}
			set {
				// Assigning null sends an empty Uuid, which clears the credential on the native
				// side.
				UP_ACAccount_set_credential (Uuid, value == null ? "" : ((_IosBaseClass)value).Uuid);
			}
		}
		
		public virtual string identifier {
			get {
				return UP_ACAccount_get_identifier (Uuid);
			}
		}
		
		public virtual string username {
			get {
				return UP_ACAccount_get_username (Uuid);
			}
			set {
				UP_ACAccount_set_username (Uuid, value);
			}
		}
		
	}
}
