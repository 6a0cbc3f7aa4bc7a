// The game script's part: it finds the Twitter account type, asks for access, saves an account
// whose user name is the first argument and lists the Twitter accounts, then opens a Twitter
// sheet with the second argument as its text. Here the iPhone is the stand-in in stubs/ios, and
// UPStub_finish plays the person tapping Post.
using System;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Social;

string username = args.Length > 0 ? args[0] : "alice";
string text = args.Length > 1 ? args[1] : "Hello from the example";

var store = new ACAccountStore();
var twitter = store.FindAccountType(ACAccountType.IdentifierTwitter);
store.RequestAccessToAccounts(twitter, (granted, error) => {
	Console.WriteLine("Access to " + twitter.accountTypeDescription + " accounts granted: " + granted);
});

var account = new ACAccount(twitter);
account.username = username;
account.credential = new ACAccountCredential("oauth-token", "oauth-secret");
store.SaveAccount(account, (success, error) => {
	Console.WriteLine("Account " + account.username + " saved: " + success);
});

Console.WriteLine("Twitter accounts:");
foreach (ACAccount each in store.FindAccounts(twitter)) {
	Console.WriteLine("  " + each.username + " (" + each.identifier + ")");
}

var sheet = SLComposeViewController.ComposeViewController(SLRequest.SLServiceTypeTwitter);
sheet.completionHandler = result => {
	Console.WriteLine("Sheet result: " + result);
};
sheet.SetInitialText(text);
Console.WriteLine("Sheet open with text: " + text);
UPStub_finish(sheet.Uuid, "{\"result\":" + (int)SLComposeViewControllerResult.Done + "}");

[DllImport("__Internal")]
static extern void UPStub_finish(string uuid, string argsJson);
