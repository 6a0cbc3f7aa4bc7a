using System;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Accounts
{
	/// <summary>
	/// A definition of a class of accounts stored in the Accounts database.
	/// </summary>
	public class ACAccountType
		: NSObject
	{
		/// <summary>
		/// These are type identifiers to pass to ACAccountStore.FindAccountType.
		/// </summary>
		public const string IdentifierTwitter = "com.apple.twitter";
		public const string IdentifierFacebook = "com.apple.facebook";
		public const string IdentifierSinaWeibo = "com.apple.sinaweibo";
		
		/// <summary>
		/// This returns a native bool, so it needs no deserialization, unlike the getters that
		/// return objects.
		/// </summary>
		[DllImport ("__Internal", EntryPoint="UP_ACAccountType_get_accessGranted")]
		protected static extern bool UP_ACAccountType_get_accessGranted (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountType_get_accountTypeDescription")]
		protected static extern string UP_ACAccountType_get_accountTypeDescription (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountType_get_identifier")]
		protected static extern string UP_ACAccountType_get_identifier (string objUuid);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountType"/> class without allocating a native object.
		/// Internal only.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		public ACAccountType (_IosBaseClass._NewHelper helper)
			: base (helper)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountType"/> class with a preallocated uuid.
		/// Internal only -- call the constructor that takes no params instead.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		/// <param name='uuid'>
		/// Uuid of the object.
		/// </param>
		public ACAccountType (_IosBaseClass._NewHelper helper, String uuid)
			: base (helper)
		{
			// The Uuid is bound as given and is not checked for null or empty.
			_Init ("ACAccountType", uuid);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountType"/> class.
		/// </summary>
		public ACAccountType ()
			: base (_IosBaseClass._newHelper)
		{
			var o = _IosBaseClass.UP_NSObject_alloc_init ("ACAccountType");
			if (o != null && o.Length > 0) {
				_Init ("ACAccountType", o);
			} else {
				// A failed allocation leaves the Uuid null, which then goes to every property
				// call.
				_uuid = null;
			}
		}
		
		/// <summary>
		/// Reading the flag forces the social plugin's static setup to run before any native call
		/// of this class.
		/// </summary>
		static ACAccountType ()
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
			return NSObject.UP_NSObject_instancesRespondToSelector ("ACAccountType", selectorName);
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
		public virtual bool accessGranted {
			get {
				// This reflects only what the native side reports for this type, and access can be
				// asked for through ACAccountStore.RequestAccessToAccounts.
				return UP_ACAccountType_get_accessGranted (Uuid);
			}
		}
		
		public virtual string accountTypeDescription {
			get {
				return UP_ACAccountType_get_accountTypeDescription (Uuid);
			}
		}
		
		public virtual string identifier {
			get {
				return UP_ACAccountType_get_identifier (Uuid);
			}
		}
		
	}
}
