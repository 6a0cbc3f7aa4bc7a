using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Accounts
{
	/// <summary>
	/// Contains all the accounts on the device and provides methods to retrieve them.
	/// </summary>
	public class ACAccountStore
		: NSObject
	{
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_get_accounts")]
		protected static extern string UP_ACAccountStore_get_accounts (string objUuid);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_accountsWithAccountType_")]
		protected static extern string UP_ACAccountStore_accountsWithAccountType_ (string objUuid, string accountType);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_accountTypeWithAccountTypeIdentifier_")]
		protected static extern string UP_ACAccountStore_accountTypeWithAccountTypeIdentifier_ (string objUuid, string typeIdentifier);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_accountWithIdentifier_")]
		protected static extern string UP_ACAccountStore_accountWithIdentifier_ (string objUuid, string identifier);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_removeAccount_withCompletionHandler_")]
		protected static extern void UP_ACAccountStore_removeAccount_withCompletionHandler_ (string objUuid, string account, string completionHandler);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_renewCredentialsForAccount_completion_")]
		protected static extern void UP_ACAccountStore_renewCredentialsForAccount_completion_ (string objUuid, string account, string completionHandler);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_requestAccessToAccountsWithType_options_completion_")]
		protected static extern void UP_ACAccountStore_requestAccessToAccountsWithType_options_completion_ (string objUuid, string accountType, string options, string completion);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_requestAccessToAccountsWithType_withCompletionHandler_")]
		protected static extern void UP_ACAccountStore_requestAccessToAccountsWithType_withCompletionHandler_ (string objUuid, string accountType, string handler);
		
		[DllImport ("__Internal", EntryPoint="UP_ACAccountStore_saveAccount_withCompletionHandler_")]
		protected static extern void UP_ACAccountStore_saveAccount_withCompletionHandler_ (string objUuid, string account, string completionHandler);
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountStore"/> class without allocating a native object.
		/// Internal only.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		public ACAccountStore (_IosBaseClass._NewHelper helper)
			: base (helper)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountStore"/> class with a preallocated uuid.
		/// Internal only -- call the constructor that takes no params instead.
		/// </summary>
		/// <param name='helper'>
		/// Helper to prevent this constructor from preallocating one.
		/// </param>
		/// <param name='uuid'>
		/// Uuid of the object.
		/// </param>
		public ACAccountStore (_IosBaseClass._NewHelper helper, String uuid)
			: base (helper)
		{
			_Init ("ACAccountStore", uuid);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TELREVIK.iOS.Native.Accounts.ACAccountStore"/> class.
		/// </summary>
		public ACAccountStore ()
			: base (_IosBaseClass._newHelper)
		{
			var o = _IosBaseClass.UP_NSObject_alloc_init ("ACAccountStore");
			if (o != null && o.Length > 0) {
				_Init ("ACAccountStore", o);
			} else {
				_uuid = null;
			}
		}
		
		static ACAccountStore ()
		{
			// Touching the flag makes sure the social plugin is initialized.
			if (_SocialInit._initialized) {
			}
		}
		
		#region "On" Events
		
		/// <summary>
		/// These keys and audience values are the entries that go into the options dictionary of
		/// RequestAccessToAccounts.
		/// </summary>
		public const string ACFacebookAppIdKey = "ACFacebookAppIdKey";
		public const string ACFacebookPermissionsKey = "ACFacebookPermissionsKey";
		public const string ACFacebookAudienceKey = "ACFacebookAudienceKey";
		public const string ACFacebookAudienceEveryone = "everyone";
		public const string ACFacebookAudienceFriends = "friends";
		public const string ACFacebookAudienceOnlyMe = "me";
		public const string ACAccountStoreDidChangeNotification = "ACAccountStoreDidChangeNotification";
		
		/// <summary>
		/// This event is fired when the system modifies accounts stored on the device. Accounts for computer and phone will also be synchronized.
		/// </summary>
		public event EventHandler<NSNotificationEventArgs> DidChange {
			// The handler is registered against this store as sender, so it sees only changes
			// posted for this instance; AllInstances.DidChange listens for every sender.
			add {
				NSNotificationCenter.DefaultCenter().AddObserver(ACAccountStoreDidChangeNotification,
					this,
					value);
			}
			// Removal must pass the same delegate that was added, or the observer stays
			// registered.
			remove {
				NSNotificationCenter.DefaultCenter().RemoveObserver(ACAccountStoreDidChangeNotification,
					this,
					value);
			}
		}

		public event EventHandler<NSNotificationEventArgs> AllNotifications
		{
			add
			{
				// A null name subscribes to every notification that this store posts, not just the
				// change notification.
				NSNotificationCenter.DefaultCenter().AddObserver(null,
					this,
					value);
			}
			remove
			{
				NSNotificationCenter.DefaultCenter().RemoveObserver(null,
					this,
					value);
			}
		}

		#endregion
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
			return NSObject.UP_NSObject_instancesRespondToSelector ("ACAccountStore", selectorName);
		}
		
		/// <summary>
		/// Checks if the class exists on this platform.
		/// </summary>
		public static new bool ClassExists {
			get { return InstancesRespondToSelector ("init"); }
		}
		
		//
		// Properties
		//
		public virtual object[] accounts {
			get {
				// The native side returns a serialized array, and a result that does not
				// deserialize to object[] comes back as null.
				return _Serializer._Deserialize (UP_ACAccountStore_get_accounts (Uuid)) as object[];
			}
		}
		
		//
		// Methods
		//
		/// <summary>
		/// Retrieves the accounts of a particular type.
		/// </summary>
		/// <returns>
		/// An array of <see cref="TELREVIK.iOS.Native.Accounts.ACAccount"/>s that are of the specified type.
		/// </returns>
		/// <param name='accountType'>
		/// The type of account to retrieve.
		/// </param>
		public virtual object[] FindAccounts (ACAccountType accountType)
		{
			// The items in the array are ACAccount wrappers, as documented, but the array is typed
			// as object[].
			return _Serializer._Deserialize (UP_ACAccountStore_accountsWithAccountType_ (Uuid, accountType == null ? "" : ((_IosBaseClass)accountType).Uuid)) as object[];
		}
		
		
		/// <summary>
		/// Finds the account type with the given identifier.
		/// </summary>
		/// <returns>
		/// The account type.
		/// </returns>
		/// <param name='typeIdentifier'>
		/// The account type identifier for which to find an <see cref="TELREVIK.iOS.Native.Accounts.ACAccountType"/>.
		/// </param>
		public virtual ACAccountType FindAccountType (string typeIdentifier)
		{
			var r = UP_ACAccountStore_accountTypeWithAccountTypeIdentifier_ (Uuid, typeIdentifier);
			return _ObjectCache._Create(typeof(ACAccountType), r) as ACAccountType;
		}
		
		
		/// <summary>
		/// Finds an account on the device with the identified specified.
		/// </summary>
		/// <returns>
		/// An <see cref="TELREVIK.iOS.Native.Accounts.ACAccount"/> with the given identifier.
		/// </returns>
		/// <param name='identifier'>
		/// A string that uniquely identifies an account. You access the identifier through the identifier property of its ACAccount object.
		/// </param>
		public virtual ACAccount FindAccount (string identifier)
		{
			var r = UP_ACAccountStore_accountWithIdentifier_ (Uuid, identifier);
			return _ObjectCache._Create(typeof(ACAccount), r) as ACAccount;
		}
		
		
		/// <summary>
		/// Removes an account from the device.
		/// </summary>
		/// <param name='account'>
		/// Represents accounts that need to be removed.
		/// </param>
		/// <param name='completionHandler'>
		/// A block of code performed when processing is complete.
		/// </param>
		/// <param name='Args (bool)'>
		/// 'success' - YES if the account is successfully removed from the device. NO if no accounts were removed.
		/// </param>
		/// <param name='Args (NSError)'>
		/// 'error' - Contains the error if there was an problem removing an account from the device.
		/// </param>
		public virtual void RemoveAccount (ACAccount account, Action<bool, NSError> completionHandler)
		{
			// A null handler is sent as an empty callback id, so no callback is registered and the
			// result is dropped. Otherwise the handler is stored in the callback cache together
			// with this store, and the native side later invokes it by id.
			UP_ACAccountStore_removeAccount_withCompletionHandler_ (Uuid, account == null ? "" : ((_IosBaseClass)account).Uuid, completionHandler == null ? "" : _CallbackCache._Add (_removeAccount_withCompletionHandler__completionHandler_callback, completionHandler, this));
		}
		
		static object _removeAccount_withCompletionHandler__completionHandler_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var __callback = _callbackGeneric as Action<bool, NSError>;
			// Convert.ChangeType accepts whatever numeric or string form the native bridge uses
			// for the flag. It throws if the key is absent.
			var success = (bool)Convert.ChangeType (args ["success"], typeof(bool));
			// The error arrives as an object Uuid string, and an empty one gives null here.
			var error = _ObjectCache._Create(typeof(NSError), args ["error"] as string) as NSError;
			__callback (success, error);
			return null;
		}
		
		/// <summary>
		/// Renews the OAuth credentials corresponding to the specified account.
		/// </summary>
		/// <param name='account'>
		/// Represents accounts that need to be renewed.
		/// </param>
		/// <param name='completionHandler'>
		/// A block of code performed when processing is complete.
		/// </param>
		/// <param name='Args (<see cref="TELREVIK.iOS.Native.Accounts.ACAccountCredentialRenewResult"/>)'>
		/// 'renewResult' - Result of the renewal.
		/// </param>
		/// <param name='Args (NSError)'>
		/// 'error' - Contains the error if there was an problem renewing the account.
		/// </param>
		public virtual void RenewCredentials (ACAccount account, Action<ACAccountCredentialRenewResult, NSError> completionHandler)
		{
			// Callbacks are registered the same way as in RemoveAccount, and a null handler means
			// no callback.
			UP_ACAccountStore_renewCredentialsForAccount_completion_ (Uuid, account == null ? "" : ((_IosBaseClass)account).Uuid, completionHandler == null ? "" : _CallbackCache._Add (_renewCredentialsForAccount_completion__completionHandler_callback, completionHandler, this));
		}
		
		static object _renewCredentialsForAccount_completion__completionHandler_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var __callback = _callbackGeneric as Action<ACAccountCredentialRenewResult, NSError>;
			// The raw value is cast straight to the enum, so a value with no matching member
			// passes through unchecked.
			var renewResult = (ACAccountCredentialRenewResult)Enum.ToObject (typeof(ACAccountCredentialRenewResult), args ["renewResult"]);
			var error = _ObjectCache._Create(typeof(NSError), args ["error"] as string) as NSError;
			__callback (renewResult, error);
			return null;
		}
		
		/// <summary>
		/// Requests access to the user’s accounts.
		/// </summary>
		/// <param name='accountType'>
		/// The type of an account that needs to be accessed.
		/// </param>
		/// <param name='options'>
		/// An optional dictionary of additional options for requesting access to the accounts.
		/// </param>
		/// <param name='completion'>
		/// A block of code performed when processing is complete.
		/// </param>
		/// <param name='Args (bool)'>
		/// 'granted' - YES if the account is successfully accessed. NO if there was an error.
		/// </param>
		/// <param name='Args (NSError)'>
		/// 'error' - Includes the error if there was a problem getting access to the accounts.
		/// </param>
		public virtual void RequestAccessToAccounts (ACAccountType accountType, Dictionary<object, object> options, Action<bool, NSError> completion)
		{
			// The options are serialized before crossing to native code, and a null dictionary is
			// passed on to the serializer as it is.
			UP_ACAccountStore_requestAccessToAccountsWithType_options_completion_ (Uuid, accountType == null ? "" : ((_IosBaseClass)accountType).Uuid, _Serializer._Serialize (options), completion == null ? "" : _CallbackCache._Add (_requestAccessToAccountsWithType_options_completion__completion_callback, completion, this));
		}
		
		static object _requestAccessToAccountsWithType_options_completion__completion_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var __callback = _callbackGeneric as Action<bool, NSError>;
			// The "granted" value is converted the same way as "success" in the other callbacks.
			var granted = (bool)Convert.ChangeType (args ["granted"], typeof(bool));
			var error = _ObjectCache._Create(typeof(NSError), args ["error"] as string) as NSError;
			__callback (granted, error);
			return null;
		}
		
		/// <summary>
		/// Requests access to the accounts from the system.
		/// </summary>
		/// <param name='accountType'>
		/// The type of an account that needs to be accessed.
		/// </param>
		/// <param name='handler'>
		/// A block of code performed when processing is complete.
		/// </param>
		/// <param name='Args (bool)'>
		/// 'granted' - true if the account is successfully accessed. False if there was an error.
		/// </param>
		/// <param name='Args (NSError)'>
		/// 'error' - Included if there's a problem getting access to the accounts.
		/// </param>
		public virtual void RequestAccessToAccounts (ACAccountType accountType, Action<bool, NSError> handler)
		{
			// This overload sends no options dictionary. Otherwise it registers its callback like
			// the overload that takes options.
			UP_ACAccountStore_requestAccessToAccountsWithType_withCompletionHandler_ (Uuid, accountType == null ? "" : ((_IosBaseClass)accountType).Uuid, handler == null ? "" : _CallbackCache._Add (_requestAccessToAccountsWithType_withCompletionHandler__handler_callback, handler, this));
		}
		
		static object _requestAccessToAccountsWithType_withCompletionHandler__handler_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var __callback = _callbackGeneric as Action<bool, NSError>;
			var granted = (bool)Convert.ChangeType (args ["granted"], typeof(bool));
			var error = _ObjectCache._Create(typeof(NSError), args ["error"] as string) as NSError;
			__callback (granted, error);
			return null;
		}
		
		/// <summary>
		/// Saves an account on the device.
		/// </summary>
		/// <param name='account'>
		/// Represents accounts with changes that need to be saved to the device.
		/// </param>
		/// <param name='completionHandler'>
		/// A block of code performed when processing is complete.
		/// </param>
		/// <param name='Args (bool)'>
		/// 'success' - true if the account is successfully saved to the device, otherwise false.
		/// </param>
		/// <param name='Args (NSError)'>
		/// 'error' - Contains the error if there was an problem saving an account to the device.
		/// </param>
		public virtual void SaveAccount (ACAccount account, Action<bool, NSError> completionHandler)
		{
			UP_ACAccountStore_saveAccount_withCompletionHandler_ (Uuid, account == null ? "" : ((_IosBaseClass)account).Uuid, completionHandler == null ? "" : _CallbackCache._Add (_saveAccount_withCompletionHandler__completionHandler_callback, completionHandler, this));
		}
		
		static object _saveAccount_withCompletionHandler__completionHandler_callback (Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var __callback = _callbackGeneric as Action<bool, NSError>;
			var success = (bool)Convert.ChangeType (args ["success"], typeof(bool));
			var error = _ObjectCache._Create(typeof(NSError), args ["error"] as string) as NSError;
			__callback (success, error);
			return null;
		}

		/// <summary>
		/// These handlers observe change notifications from any sender, because the sender is
		/// passed as null.
		/// </summary>
		public static class AllInstances {
			public static event EventHandler<NSNotificationEventArgs> DidChange {
				add {
					NSNotificationCenter.DefaultCenter().AddObserver(ACAccountStoreDidChangeNotification,
						null,
						value);
				}
				remove {
					// Removal must pass the same delegate that was added, or it keeps firing.
					NSNotificationCenter.DefaultCenter().RemoveObserver(ACAccountStoreDidChangeNotification,
						null,
						value);
				}
			}
		}

	}
}
