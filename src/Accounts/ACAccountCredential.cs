using System;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Accounts
{
	/// <summary>
	/// An authentication credential containing an OAuth token for an account.
	/// </summary>
	public class ACAccountCredential
		: NSObject
	{
		[DllImport ("__Internal", EntryPoint="UP_ACAccountCredential_get_oauthToken")]
		protected static extern string UP_ACAccountCredential_get_oauthToken (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountCredential_set_oauthToken")]
		protected static extern void UP_ACAccountCredential_set_oauthToken (string objUuid, string value);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountCredential_alloc_initWithOAuth2Token_refreshToken_expiryDate_")]
		protected static extern string UP_ACAccountCredential_alloc_initWithOAuth2Token_refreshToken_expiryDate_ (string className, string token, string refreshToken, double expiryDate);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountCredential_alloc_initWithOAuthToken_tokenSecret_")]
		protected static extern string UP_ACAccountCredential_alloc_initWithOAuthToken_tokenSecret_ (string className, string token, string secret);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountCredential"/> class without allocating a native object.
		/// Internal only.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		public ACAccountCredential (_IosBaseClass._NewHelper helper)
			: base (helper)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountCredential"/> class with a preallocated uuid.
		/// Internal only -- call the constructor that takes no params instead.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		/// <param name='uuid'>
		/// Uuid of the object.
		/// </param>
		public ACAccountCredential (_IosBaseClass._NewHelper helper, String uuid)
			: base (helper)
		{
			_Init ("ACAccountCredential", uuid);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountCredential"/> class.
		/// </summary>
		public ACAccountCredential ()
			: base (_IosBaseClass._newHelper)
		{
			var o = _IosBaseClass.UP_NSObject_alloc_init ("ACAccountCredential");
			if (o != null && o.Length > 0) {
				_Init ("ACAccountCredential", o);
			} else {
				_uuid = null;
			}
		}
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountCredential"/> class for OAuth2 token-based authentication.
		/// </summary>
		/// <param name='token'>
		/// Access token for OAuth 2.
		/// </param>
		/// <param name='refreshToken'>
		/// Refresh token for OAuth 2.
		/// </param>
		/// <param name='expiryDate'>
		/// The expiration date for the OAuth 2 access token.
		/// </param>
		public ACAccountCredential (string token, string refreshToken, DateTime expiryDate)
			: base (_IosBaseClass._newHelper)
		{
			// The native side takes the expiry as seconds since the Unix epoch in UTC, so local
			// times are converted first, for example 1970-01-02 00:00 UTC becomes 86400.
			var o = UP_ACAccountCredential_alloc_initWithOAuth2Token_refreshToken_expiryDate_ ("ACAccountCredential", token, refreshToken, (expiryDate.ToUniversalTime () - new DateTime (1970, 1, 1)).TotalSeconds);
			if (o != null && o.Length > 0) {
				_Init ("ACAccountCredential", o);
			} else {
				_uuid = null;
			}
		}
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountCredential"/> class for OAuth token-based authentication.
		/// </summary>
		/// <param name='token'>
		/// Access token for OAuth.
		/// </param>
		/// <param name='secret'>
		/// Secret for the OAuth access token.
		/// </param>
		public ACAccountCredential (string token, string secret)
			: base (_IosBaseClass._newHelper)
		{
			// This pairs a token with its secret, while the three-argument constructor takes an
			// access token, a refresh token and an expiry.
			var o = UP_ACAccountCredential_alloc_initWithOAuthToken_tokenSecret_ ("ACAccountCredential", token, secret);
			if (o != null && o.Length > 0) {
				_Init ("ACAccountCredential", o);
			} else {
				_uuid = null;
			}
		}
		
		/// <summary>
		/// Reading the flag forces the social plugin's static setup to run before any native call
		/// of this class.
		/// </summary>
		static ACAccountCredential ()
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
			return NSObject.UP_NSObject_instancesRespondToSelector ("ACAccountCredential", selectorName);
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
		public virtual string oauthToken {
			get {
				return UP_ACAccountCredential_get_oauthToken (Uuid);
			}
			set {
				UP_ACAccountCredential_set_oauthToken (Uuid, value);
			}
		}
		
	}
}
