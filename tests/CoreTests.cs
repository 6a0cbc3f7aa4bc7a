/*
 * Checks the plumbing under the wrappers. First use of several modules must run the core start,
 * the social start and the trial check once each, and each wrapped class must answer ClassExists
 * and selector queries. _Serializer must round-trip structure, integers and wrappers, and
 * _ObjectCache must give one wrapper per Uuid. _CallbackCache must route an id to its helper with
 * parsed arguments, and a delegate must register only the methods a subclass overrides.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using TELREVIK.Core;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.MessageUI;
using TELREVIK.iOS.Native.Social;
using TELREVIK.iOS.Native.Twitter;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

namespace Tests
{
	public class CoreTests
	{
		[Fact]
		public void FirstUseRunsTheModuleStartOnce() {
			// This touches wrappers from four modules; each must trigger the shared start, yet the
			// counts below require that it ran only once.
			new ACAccountStore();
			new MFMailComposeViewController();
			SLComposeViewController.IsAvailable(SLRequest.SLServiceTypeTwitter);
			new NSURL("https://example.com/");

			Assert.True(CoreXT.IsDevice);
			JObject device = Device.Describe("device");
			// These counts come from the JSON that Device.Describe gives for "device"; each must
			// be 1 however many wrappers were made.
			Assert.Equal(1, (int)device["coreInits"]);
			Assert.Equal(1, (int)device["socialInits"]);
			Assert.Equal(1, (int)device["trialChecks"]);
			// _CheckTrial's _trialChecked flag holds the trial message to a single line on
			// standard error.
			Assert.Single(Regex.Matches(Device.Stderr.ToString(), "trial build"));
		}

		[Fact]
		public void EachClassExistsAndAnswersItsSelectors() {
			// Each row holds three answers: the class exists, a selector it has, and one it lacks
			// (from another class, a prefix, or empty), so every row must read true, true, false.
			var answers = new[] {
				new[] { ACAccount.ClassExists, ACAccount.InstancesRespondToSelector("username"), ACAccount.InstancesRespondToSelector("user") },
				new[] { ACAccountType.ClassExists, ACAccountType.InstancesRespondToSelector("accessGranted"), ACAccountType.InstancesRespondToSelector("access") },
				new[] { ACAccountCredential.ClassExists, ACAccountCredential.InstancesRespondToSelector("oauthToken"), ACAccountCredential.InstancesRespondToSelector("oauth") },
				new[] { ACAccountStore.ClassExists, ACAccountStore.InstancesRespondToSelector("saveAccount:withCompletionHandler:"), ACAccountStore.InstancesRespondToSelector("saveAccount:") },
				new[] { SLComposeViewController.ClassExists, SLComposeViewController.InstancesRespondToSelector("addImage:"), SLComposeViewController.InstancesRespondToSelector("signedURLRequest") },
				new[] { SLRequest.ClassExists, SLRequest.InstancesRespondToSelector("preparedURLRequest"), SLRequest.InstancesRespondToSelector("signedURLRequest") },
				new[] { TWRequest.ClassExists, TWRequest.InstancesRespondToSelector("signedURLRequest"), TWRequest.InstancesRespondToSelector("preparedURLRequest") },
				new[] { TWTweetComposeViewController.ClassExists, TWTweetComposeViewController.InstancesRespondToSelector("setInitialText:"), TWTweetComposeViewController.InstancesRespondToSelector("serviceType") },
				new[] { MFMailComposeViewController.ClassExists, MFMailComposeViewController.InstancesRespondToSelector("setSubject:"), MFMailComposeViewController.InstancesRespondToSelector("setBody:") },
				new[] { MFMessageComposeViewController.ClassExists, MFMessageComposeViewController.InstancesRespondToSelector("setBody:"), MFMessageComposeViewController.InstancesRespondToSelector("setSubject:") },
				new[] { UIActivityViewController.ClassExists, UIActivityViewController.InstancesRespondToSelector("excludedActivityTypes"), UIActivityViewController.InstancesRespondToSelector("") },
			};
			foreach (bool[] answer in answers) {
				Assert.Equal(new[] { true, true, false }, answer);
			}
		}

		[Fact]
		public void SerializerRoundTripKeepsStructureIntegersAndWrappers() {
			var url = new NSURL("https://example.com/a");
			// Covers an int, an enum, a nested list, an array and a dictionary, a wrapper, and a
			// date-like string.
			var value = new Dictionary<object, object> {
				{ "count", 3 },
				{ "method", SLRequestMethod.POST },
				{ "nested", new List<object> { 1.5, "two", new object[] { true, null }, new Dictionary<object, object> { { "url", url } } } },
				{ "when", "2024-01-02T03:04:05" },
			};

			var back = (Dictionary<object, object>)_Serializer._Deserialize(_Serializer._Serialize(value));

			// Integers come back as long: 3 as 3L, and SLRequestMethod.POST as its number, 1L.
			Assert.Equal(3L, back["count"]);
			Assert.Equal(1L, back["method"]);
			// DateParseHandling.None in _Deserialize keeps this value a string instead of turning
			// it into a DateTime.
			Assert.Equal("2024-01-02T03:04:05", back["when"]);
			var nested = (object[])back["nested"];
			Assert.Equal(new object[] { 1.5, "two" }, new[] { nested[0], nested[1] });
			// Inner arrays come back as object[], and a null inside them stays null.
			Assert.Equal(new object[] { true, null }, (object[])nested[2]);
			// The wrapper crosses as a {_class, _uuid} reference and returns as the same object,
			// through _ObjectCache.
			Assert.Same(url, ((Dictionary<object, object>)nested[3])["url"]);
			Assert.Null(_Serializer._Deserialize(null));
		}

		[Fact]
		public void SerializerReadsAnUnknownUuidAsAWrapperOfTheNamedClass() {
			var data = new NSData(new byte[] { 1, 2 });
			// The three references are a live Uuid, an unknown Uuid of a known class, and an
			// unknown class name.
			string json = "[{\"_class\":\"NSData\",\"_uuid\":\"" + data.Uuid + "\"},{\"_class\":\"ACAccount\",\"_uuid\":\"unwrapped-1\"},{\"_class\":\"Nothing\",\"_uuid\":\"unwrapped-2\"}]";

			var back = (object[])_Serializer._Deserialize(json);

			Assert.Same(data, back[0]);
			// An unknown Uuid is wrapped anew in the class that _class names, which is looked up
			// among this library's wrapper types.
			Assert.Equal("unwrapped-1", Assert.IsType<ACAccount>(back[1]).Uuid);
			// A _class that matches no wrapper type falls back to NSObject.
			Assert.IsType<NSObject>(back[2]);
		}

		[Fact]
		public void ObjectCacheGivesOneWrapperForOneUuid() {
			var url = new NSURL("https://example.com/b");
			Assert.Same(url, _ObjectCache._Create(typeof(NSURL), url.Uuid));

			// An unseen Uuid makes a new wrapper that _Init records, so while the local variable
			// keeps it alive, the second call returns the same object.
			object created = _ObjectCache._Create(typeof(NSError), "uncached-error");
			Assert.IsType<NSError>(created);
			Assert.Same(created, _ObjectCache._Create(typeof(NSError), "uncached-error"));
			// A null or empty Uuid gives null, not a wrapper.
			Assert.Null(_ObjectCache._Create(typeof(NSURL), ""));
			Assert.Null(_ObjectCache._Create(typeof(NSURL), null));
		}

		[Fact]
		public void CallbackIdReachesItsHelperWithItsArguments() {
			Action<int> callback = n => {};
			var calls = new List<Tuple<Delegate, Dictionary<string, object>>>();
			// Ids come from an incrementing counter, so two adds give different ids even for the
			// same callback.
			string id = _CallbackCache._Add((cb, args) => { calls.Add(Tuple.Create(cb, args)); return null; }, callback, this);
			string other = _CallbackCache._Add((cb, args) => { calls.Add(null); return null; }, callback, this);

			// The helper receives the stored callback and the parsed arguments, with the JSON
			// integer 2 arriving as a long.
			_CallbackCache._Invoke(id, "{\"result\":2,\"error\":\"\",\"done\":true}");
			// An unknown id is ignored and no helper runs, so calls holds only the first entry.
			_CallbackCache._Invoke("no-such-id", "{}");

			Assert.NotEqual(id, other);
			var call = Assert.Single(calls);
			Assert.Same(callback, call.Item1);
			Assert.Equal(2L, call.Item2["result"]);
			Assert.Equal("", call.Item2["error"]);
			Assert.Equal(true, call.Item2["done"]);
		}

		class MailDelegate : MFMailComposeViewControllerDelegate
		{
			/// <summary>
			/// Overriding DidFinish is what makes this delegate register its one selector with
			/// native code.
			/// </summary>
			public override void DidFinish(MFMailComposeViewController controller, MFMailComposeResult result, NSError error) {}
		}

		[Fact]
		public void DelegateRegistersOnlyTheMethodsItOverrides() {
			JObject plain = Device.Describe(new MFMailComposeViewControllerDelegate().Uuid);
			JObject own = Device.Describe(new MailDelegate().Uuid);

			// The base delegate overrides nothing, so no optionals and no handler are expected;
			// the subclass must register exactly the selector for DidFinish.
			Assert.Null(plain["optionals"]);
			Assert.Null(plain["handler"]);
			Assert.Equal(new JArray("mailComposeController:didFinishWithResult:error:"), own["optionals"]);
			Assert.NotNull(own["handler"]);
		}
	}
}
