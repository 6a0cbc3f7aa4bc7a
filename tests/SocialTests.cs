/*
 * Checks the social sheet and request wrappers and their older tweet counterparts through shared
 * helpers, so each pair of classes is held to the same expectations. CheckSheetContent sets text,
 * an image and a URL, then reads them back from the device. CheckResponse runs a request and
 * parses the reply data as a JSON echo of what was sent. DoneThenCancelled drives two finishes
 * from the device and returns what the completion handler received. NewAccount gives each request
 * test a fresh account, so Assert.Same can prove the account property returns the very instance
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Social;
using TELREVIK.iOS.Native.Twitter;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

namespace Tests
{
	public class SocialTests
	{
		/// <summary>
		/// Text, an image and a URL reach the sheet on the device, and the removals empty it.
		/// </summary>
		static void CheckSheetContent(NSObject sheet, Func<string, bool> setInitialText, Func<UIImage, bool> addImage, Func<NSURL, bool> addURL, Func<bool> removeAllImages, Func<bool> removeAllURLs) {
			var image = new UIImage(new NSData(new byte[] { 0x89, 0x50, 0x4e, 0x47 }));
			var url = new NSURL("https://example.com/game");

			// Each content call must report success by returning true.
			Assert.True(setInitialText("High score!"));
			Assert.True(addImage(image));
			Assert.True(addURL(url));
			JObject shown = Device.Describe(sheet.Uuid);
			Assert.Equal("High score!", (string)shown["initialText"]);
			// Images and URLs are described as arrays of the added objects' Uuids.
			Assert.Equal(new JArray(image.Uuid), shown["images"]);
			Assert.Equal(new JArray(url.Uuid), shown["URLs"]);

			Assert.True(removeAllImages());
			Assert.True(removeAllURLs());
			shown = Device.Describe(sheet.Uuid);
			// The arrays must still be present after removal; they are only emptied.
			Assert.Empty(shown["images"]);
			Assert.Empty(shown["URLs"]);
		}

		/// <summary>
		/// The handler gets data that describes what was sent, status 200 and no error.
		/// </summary>
		static void CheckResponse(Action<Action<NSData, NSHTTPURLResponse, NSError>> perform, string method, string url, string partName) {
			var answers = new List<Tuple<NSData, NSHTTPURLResponse, NSError>>();
			// Assert.Single on the next line requires perform to call the handler exactly once
			// before it returns.
			perform((data, response, error) => answers.Add(Tuple.Create(data, response, error)));

			var answer = Assert.Single(answers);
			// The reply bytes are UTF-8 JSON that echoes the method, the URL, the parameters and
			// the multipart parts of the request.
			JObject sent = JObject.Parse(Encoding.UTF8.GetString(answer.Item1.bytes));
			Assert.Equal(method, (string)sent["method"]);
			Assert.Equal(url, (string)sent["URL"]);
			// Both request tests include the status parameter "hello", so the helper checks that
			// value directly.
			Assert.Equal("hello", (string)sent["parameters"]["status"]);
			Assert.Equal(partName, (string)sent["parts"][0]["name"]);
			Assert.Equal(200, answer.Item2.statusCode);
			Assert.Null(answer.Item3);
		}

		/// <summary>
		/// What the completion handler gets when the person taps Post, then Cancel.
		/// </summary>
		static List<T> DoneThenCancelled<T>(NSObject sheet, Action<Action<T>> setCompletionHandler) {
			var results = new List<T>();
			// The method group results.Add becomes the completion handler, so every result is
			// appended in arrival order.
			setCompletionHandler(results.Add);
			// Per the assertions at 279 and 323, value 1 arrives as Done and value 0 as Cancelled.
			Device.UPStub_finish(sheet.Uuid, "{\"result\":1}");
			Device.UPStub_finish(sheet.Uuid, "{\"result\":0}");
			return results;
		}

		static ACAccount NewAccount() {
			var store = new ACAccountStore();
			// The account takes its type from the store's lookup by identifier.
			return new ACAccount(store.FindAccountType(ACAccountType.IdentifierTwitter));
		}

		[Fact]
		public void SocialSheet() {
			Assert.True(SLComposeViewController.IsAvailable(SLRequest.SLServiceTypeTwitter));
			Assert.True(SLComposeViewController.IsAvailable(SLRequest.SLServiceTypeFacebook));
			Assert.True(SLComposeViewController.IsAvailable(SLRequest.SLServiceTypeSinaWeibo));
			// A service type the device does not know must report unavailable.
			Assert.False(SLComposeViewController.IsAvailable("com.example.social.unknown"));

			SLComposeViewController sheet = SLComposeViewController.ComposeViewController(SLRequest.SLServiceTypeFacebook);
			Assert.Equal(SLRequest.SLServiceTypeFacebook, sheet.serviceType);
			CheckSheetContent(sheet, sheet.SetInitialText, sheet.AddImage, sheet.AddURL, sheet.RemoveAllImages, sheet.RemoveAllURLs);

			Assert.Equal(new[] { SLComposeViewControllerResult.Done, SLComposeViewControllerResult.Cancelled }, DoneThenCancelled<SLComposeViewControllerResult>(sheet, handler => sheet.completionHandler = handler));
		}

		[Fact]
		public void SocialRequest() {
			var url = new NSURL("https://api.example.com/1/statuses/update.json");
			var parameters = new Dictionary<object, object> { { "status", "hello" }, { "trim_user", 1L } };
			SLRequest request = SLRequest.Request(SLRequest.SLServiceTypeTwitter, SLRequestMethod.POST, url, parameters);
			ACAccount account = NewAccount();
			request.account = account;
			request.AddMultipartData(new NSData(Encoding.UTF8.GetBytes("image")), "media", "image/png", "shot.png");

			Assert.Equal(SLRequestMethod.POST, request.requestMethod);
			Assert.Equal(url.absoluteString, request.URL.absoluteString);
			Assert.Equal(parameters, request.parameters);
			Assert.Same(account, request.account);
			// The part's filename is checked through the device, while CheckResponse checks its
			// name, "media".
			Assert.Equal("shot.png", (string)Device.Describe(request.Uuid)["parts"][0]["filename"]);
			CheckResponse(request.PerformRequest, "POST", url.absoluteString, "media");
			Assert.Equal(url.absoluteString, request.PreparedURLRequest().URL.absoluteString);
		}

		[Fact]
		public void TwitterRequest() {
			var url = new NSURL("https://api.example.com/1/statuses/home_timeline.json");
			var parameters = new Dictionary<object, object> { { "status", "hello" } };
			// Unlike SLRequest.Request, this constructor takes the URL and parameters before the
			// method.
			var request = new TWRequest(url, parameters, TWRequestMethod.GET);
			ACAccount account = NewAccount();
			request.account = account;
			// This overload takes no file name; the part is checked only by its name, "note".
			request.AddMultiPartData(new NSData(new byte[] { 1 }), "note", "application/octet-stream");

			Assert.Equal(TWRequestMethod.GET, request.requestMethod);
			Assert.Equal(url.absoluteString, request.URL.absoluteString);
			Assert.Equal(parameters, request.parameters);
			Assert.Same(account, request.account);
			CheckResponse(request.PerformRequest, "GET", url.absoluteString, "note");
			Assert.Equal(url.absoluteString, request.SignedURLRequest().URL.absoluteString);
		}

		[Fact]
		public void TweetSheet() {
			Assert.True(TWTweetComposeViewController.CanSendTweet());
			var sheet = new TWTweetComposeViewController();
			CheckSheetContent(sheet, sheet.SetInitialText, sheet.AddImage, sheet.AddURL, sheet.RemoveAllImages, sheet.RemoveAllURLs);

			Assert.Equal(new[] { TWTweetComposeViewControllerResult.Done, TWTweetComposeViewControllerResult.Cancelled }, DoneThenCancelled<TWTweetComposeViewControllerResult>(sheet, handler => sheet.completionHandler = handler));
		}
	}
}
