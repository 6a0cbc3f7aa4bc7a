/*
 * Exercises ACAccountStore from end to end: looking up account types, requesting access with and
 * without Facebook options, saving accounts with either kind of credential, listing and finding
 * them, removing and renewing them, and the change notifications. Each handler passed here is
 * checked right after its call returns, so the tests need handlers to have run before the call
 * returns. Save builds and saves one account and fails the test unless its handler reported
 * success with no error. Native state is read back as the JSON object that Device.Describe gives
 * for a Uuid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Foundation;
using Xunit;

namespace Tests
{
	public class AccountsTests
	{
		/// <summary>
		/// xUnit builds a new test-class instance for each test, so each test gets its own store
		/// object.
		/// </summary>
		readonly ACAccountStore store = new ACAccountStore();

		ACAccount Save(string typeIdentifier, string username, ACAccountCredential credential) {
			var account = new ACAccount(store.FindAccountType(typeIdentifier));
			account.username = username;
			account.accountDescription = username + "'s account";
			account.credential = credential;
			// This stays null until the handler runs; Assert.True on a bool? fails for null, so
			// the check also needs the handler to have run before SaveAccount returned.
			bool? saved = null;
			NSError error = null;
			store.SaveAccount(account, (success, e) => { saved = success; error = e; });
			Assert.True(saved);
			Assert.Null(error);
			return account;
		}

		/// <summary>
		/// Filtering by user name lets each test see only the accounts it saved, whatever else the
		/// store lists; Cast throws if any listed item is not an ACAccount.
		/// </summary>
		static ACAccount[] Listed(object[] accounts, string username) {
			return accounts.Cast<ACAccount>().Where(a => a.username == username).ToArray();
		}

		[Fact]
		public void AccountTypesAndAccess() {
			var types = new Dictionary<string, string> {
				{ ACAccountType.IdentifierTwitter, "Twitter" },
				{ ACAccountType.IdentifierFacebook, "Facebook" },
				{ ACAccountType.IdentifierSinaWeibo, "Sina Weibo" },
			};
			foreach (var type in types) {
				ACAccountType found = store.FindAccountType(type.Key);
				Assert.Equal(type.Key, found.identifier);
				Assert.Equal(type.Value, found.accountTypeDescription);
			}
			// An unknown identifier gives null rather than a wrapper.
			Assert.Null(store.FindAccountType("com.example.unknown"));

			ACAccountType weibo = store.FindAccountType(ACAccountType.IdentifierSinaWeibo);
			// Access starts out not granted and the request sets it; accessGranted is read right
			// after the call, so the grant must already be in place by then.
			Assert.False(weibo.accessGranted);
			var answers = new List<Tuple<bool, NSError>>();
			store.RequestAccessToAccounts(weibo, (granted, error) => answers.Add(Tuple.Create(granted, error)));
			Assert.True(weibo.accessGranted);

			ACAccountType facebook = store.FindAccountType(ACAccountType.IdentifierFacebook);
			var options = new Dictionary<object, object> {
				{ ACAccountStore.ACFacebookAppIdKey, "1234" },
				{ ACAccountStore.ACFacebookPermissionsKey, new[] { "email", "publish_stream" } },
				{ ACAccountStore.ACFacebookAudienceKey, ACAccountStore.ACFacebookAudienceFriends },
			};
			Assert.False(facebook.accessGranted);
			store.RequestAccessToAccounts(facebook, options, (granted, error) => answers.Add(Tuple.Create(granted, error)));
			Assert.True(facebook.accessGranted);

			// Each request is answered once, granted with no error, in the order the requests were
			// made.
			Assert.Equal(new[] { Tuple.Create(true, (NSError)null), Tuple.Create(true, (NSError)null) }, answers);
			// The options reach native code as JSON: the keys as their text, the string array as a
			// JSON array, and the audience constant as its string.
			var sent = JObject.Parse("{\"ACFacebookAppIdKey\":\"1234\",\"ACFacebookPermissionsKey\":[\"email\",\"publish_stream\"],\"ACFacebookAudienceKey\":\"friends\"}");
			Assert.True(JToken.DeepEquals(sent, Device.Describe(facebook.Uuid)["accessOptions"]));
		}

		[Fact]
		public void ListingAccounts() {
			ACAccount tweeter = Save(ACAccountType.IdentifierTwitter, "list-tweeter", new ACAccountCredential("token-1", "secret-1"));
			Save(ACAccountType.IdentifierFacebook, "list-friend", new ACAccountCredential("token-2", "secret-2"));
			ACAccountType twitter = store.FindAccountType(ACAccountType.IdentifierTwitter);

			ACAccount listed = Assert.Single(Listed(store.accounts, "list-tweeter"));
			Assert.Single(Listed(store.accounts, "list-friend"));
			// Assert.Same shows that the wrapper read back for the saved Uuid is the very object
			// that was saved, given through _ObjectCache.
			Assert.Same(tweeter, Assert.Single(Listed(store.FindAccounts(twitter), "list-tweeter")));
			Assert.Empty(Listed(store.FindAccounts(twitter), "list-friend"));
			Assert.Same(tweeter, store.FindAccount(tweeter.identifier));

			Assert.Equal("list-tweeter's account", listed.accountDescription);
			Assert.False(string.IsNullOrEmpty(listed.identifier));
			Assert.Equal(ACAccountType.IdentifierTwitter, listed.accountType.identifier);
			Assert.Equal("token-1", listed.credential.oauthToken);
		}

		[Fact]
		public void SavingAccountsWithEitherCredential() {
			// This is one day after the Unix epoch; it is passed in as local time yet must be read
			// back as 86400 seconds, so the same instant survives the conversion.
			var expiry = new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc);
			ACAccount oauth = Save(ACAccountType.IdentifierTwitter, "save-oauth", new ACAccountCredential("token", "secret"));
			ACAccount oauth2 = Save(ACAccountType.IdentifierFacebook, "save-oauth2", new ACAccountCredential("token2", "refresh", expiry.ToLocalTime()));

			Assert.Same(oauth, store.FindAccount(oauth.identifier));
			Assert.Same(oauth2, Assert.Single(Listed(store.accounts, "save-oauth2")));
			JObject credential = Device.Describe(oauth2.credential.Uuid);
			Assert.Equal("token2", (string)credential["oauthToken"]);
			Assert.Equal("refresh", (string)credential["refreshToken"]);
			Assert.Equal(86400, (double)credential["expiryDate"]);
		}

		[Fact]
		public void RemovingAndRenewingAccounts() {
			ACAccount account = Save(ACAccountType.IdentifierTwitter, "remove-me", new ACAccountCredential("token", "secret"));
			var removals = new List<Tuple<bool, NSError>>();
			var renewals = new List<Tuple<ACAccountCredentialRenewResult, NSError>>();

			// The order matters here: renewing and then removing run while the account exists, and
			// afterwards a second removal and the renewal of an account never saved both fail.
			store.RenewCredentials(account, (result, error) => renewals.Add(Tuple.Create(result, error)));
			store.RemoveAccount(account, (success, error) => removals.Add(Tuple.Create(success, error)));
			Assert.Empty(Listed(store.accounts, "remove-me"));
			store.RemoveAccount(account, (success, error) => removals.Add(Tuple.Create(success, error)));
			store.RenewCredentials(new ACAccount(store.FindAccountType(ACAccountType.IdentifierTwitter)), (result, error) => renewals.Add(Tuple.Create(result, error)));

			Assert.Equal(Tuple.Create(true, (NSError)null), removals[0]);
			Assert.False(removals[1].Item1);
			Assert.Equal("com.apple.accounts", removals[1].Item2.domain);
			// A failure carries an NSError whose code compares equal to
			// ACErrorCode.AccountNotFound.
			Assert.Equal(ACErrorCode.AccountNotFound, (ACErrorCode)removals[1].Item2.code);
			Assert.Equal(Tuple.Create(ACAccountCredentialRenewResult.Renewed, (NSError)null), renewals[0]);
			Assert.Equal(ACAccountCredentialRenewResult.Failed, renewals[1].Item1);
			Assert.Equal("com.apple.accounts", renewals[1].Item2.domain);
		}

		[Fact]
		public void StoreChangeEvents() {
			var other = new ACAccountStore();
			var seen = new List<string>();
			EventHandler<NSNotificationEventArgs> onStore = (sender, e) => seen.Add("store " + (sender == store) + " " + e.name);
			EventHandler<NSNotificationEventArgs> onAny = (sender, e) => seen.Add("any " + (sender == store));
			EventHandler<NSNotificationEventArgs> onAll = (sender, e) => seen.Add("all " + e.name);
			store.DidChange += onStore;
			ACAccountStore.AllInstances.DidChange += onAny;
			store.AllNotifications += onAll;

			ACAccount account = Save(ACAccountType.IdentifierTwitter, "watched", new ACAccountCredential("token", "secret"));
			// Saving through another store with a null handler still posts the change, but only
			// the AllInstances handler sees it, with a sender that is not store.
			other.SaveAccount(new ACAccount(store.FindAccountType(ACAccountType.IdentifierTwitter)), null);
			store.RemoveAccount(account, null);
			store.DidChange -= onStore;
			ACAccountStore.AllInstances.DidChange -= onAny;
			store.AllNotifications -= onAll;
			// This account is saved after all three handlers were removed, so it adds nothing to
			// seen.
			Save(ACAccountType.IdentifierTwitter, "unwatched", new ACAccountCredential("token", "secret"));

			string change = ACAccountStore.ACAccountStoreDidChangeNotification;
			var once = new[] { "store True " + change, "any True", "all " + change };
			// The expected entries are the three entries twice, once for the save and once for the
			// removal on store, plus one "any False" from the other store; sorting both sides
			// makes the check independent of handler order.
			Assert.Equal(once.Concat(new[] { "any False" }).Concat(once).OrderBy(s => s), seen.OrderBy(s => s));
		}
	}
}
