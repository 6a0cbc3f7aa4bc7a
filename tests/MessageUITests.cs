/*
 * Exercises the mail, text-message and share-sheet wrappers against the device. Each test builds a
 * controller, sets its content through the wrapper, then reads the device's own record of that
 * controller back with Device.Describe. Results are driven from the device side with
 * Device.UPStub_finish and Device.UPStub_post. The tests rely on those calls reaching the
 * registered events, delegates and completion handlers before they return, since the assertions
 * follow straight after. Handlers are attached and detached between calls to show that removing
 * one stops its delivery while other subscribers keep receiving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.MessageUI;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

namespace Tests
{
	public class MessageUITests
	{
		/// <summary>
		/// Records every DidFinish call, so a test can check the delegate path separately from the
		/// DidFinish event.
		/// </summary>
		class MailDelegate : MFMailComposeViewControllerDelegate
		{
			public readonly List<Tuple<MFMailComposeViewController, MFMailComposeResult>> calls = new List<Tuple<MFMailComposeViewController, MFMailComposeResult>>();

			public override void DidFinish(MFMailComposeViewController controller, MFMailComposeResult result, NSError error) {
				calls.Add(Tuple.Create(controller, result));
			}
		}

		/// <summary>
		/// Same recording approach as MailDelegate, for the message composer's two-argument
		/// DidFinish.
		/// </summary>
		class MessageDelegate : MFMessageComposeViewControllerDelegate
		{
			public readonly List<Tuple<MFMessageComposeViewController, MessageComposeResult>> calls = new List<Tuple<MFMessageComposeViewController, MessageComposeResult>>();

			public override void DidFinish(MFMessageComposeViewController controller, MessageComposeResult result) {
				calls.Add(Tuple.Create(controller, result));
			}
		}

		[Fact]
		public void MailComposerContent() {
			Assert.True(MFMailComposeViewController.CanSendMail());
			var mail = new MFMailComposeViewController();
			var attachment = new NSData(new byte[] { 1, 2, 3 });
			mail.SetSubject("Scores");
			mail.SetToRecipients(new object[] { "a@example.com", "b@example.com" });
			mail.SetCcRecipients(new object[] { "c@example.com", "d@example.com" });
			mail.SetBccRecipients(new object[] { "e@example.com", "f@example.com" });
			mail.SetMessageBody("plain", false);
			Assert.Equal("plain", (string)Device.Describe(mail.Uuid)["messageBody"]);
			Assert.False((bool)Device.Describe(mail.Uuid)["isHTML"]);
			mail.SetMessageBody("<b>html</b>", true);
			mail.AddAttachmentData(attachment, "application/octet-stream", "save.dat");

			JObject shown = Device.Describe(mail.Uuid);
			Assert.Equal("Scores", (string)shown["subject"]);
			// These arrays hold only strings, so Assert.Equal can compare the elements by value.
			Assert.Equal(new JArray("a@example.com", "b@example.com"), shown["toRecipients"]);
			Assert.Equal(new JArray("c@example.com", "d@example.com"), shown["ccRecipients"]);
			Assert.Equal(new JArray("e@example.com", "f@example.com"), shown["bccRecipients"]);
			Assert.Equal("<b>html</b>", (string)shown["messageBody"]);
			Assert.True((bool)shown["isHTML"]);
			// The attachment is described as an object that refers to the NSData by its Uuid
			// rather than carrying its bytes. DeepEquals compares the nested object by content.
			Assert.True(JToken.DeepEquals(JArray.Parse("[{\"data\":\"" + attachment.Uuid + "\",\"mimeType\":\"application/octet-stream\",\"fileName\":\"save.dat\"}]"), shown["attachments"]));
		}

		[Fact]
		public void MailDidFinishEventsAndOwnDelegate() {
			var mail = new MFMailComposeViewController();
			var first = new List<MFMailComposeViewController.DidFinishEventArgs>();
			var second = new List<MFMailComposeViewController.DidFinishEventArgs>();
			// The handler checks the sender, so it only counts finishes that come from this
			// controller.
			EventHandler<MFMailComposeViewController.DidFinishEventArgs> onFirst = (sender, e) => { if (sender == mail) first.Add(e); };
			mail.DidFinish += onFirst;
			mail.DidFinish += (sender, e) => second.Add(e);

			// The device's result value 2 must arrive as Sent, according to the assertion at 116.
			Device.UPStub_finish(mail.Uuid, "{\"result\":2}");
			// Removing onFirst before the second finish means first ends with one entry, while the
			// anonymous handler, which is never removed, gets both.
			mail.DidFinish -= onFirst;
			Device.UPStub_finish(mail.Uuid, "{\"result\":3}");

			Assert.Equal(MFMailComposeResult.Sent, Assert.Single(first).result);
			// A Sent result carries no error.
			Assert.Null(first[0].error);
			Assert.Equal(new[] { MFMailComposeResult.Sent, MFMailComposeResult.Failed }, second.Select(e => e.result));
			// Result 3, a failure, comes with an error in the mail-compose error domain and code
			// SendFailed.
			Assert.Equal(MFMailComposeViewController.MFMailComposeErrorDomain, second[1].error.domain);
			Assert.Equal(MFMailComposeErrorCode.SendFailed, (MFMailComposeErrorCode)second[1].error.code);

			var own = new MailDelegate();
			var other = new MFMailComposeViewController();
			other.mailComposeDelegate = own;
			Device.UPStub_finish(other.Uuid, "{\"result\":0}");
			// Assert.Same proves that delivering a finish leaves the assigned delegate in place.
			Assert.Same(own, other.mailComposeDelegate);
			Assert.Equal(Tuple.Create(other, MFMailComposeResult.Cancelled), Assert.Single(own.calls));
		}

		[Fact]
		public void TextMessage() {
			Assert.True(MFMessageComposeViewController.CanSendText());
			var message = new MFMessageComposeViewController();
			message.body = "Join my game";
			message.recipients = new object[] { "+15550001", "+15550002" };
			Assert.Equal("Join my game", message.body);
			Assert.Equal(new object[] { "+15550001", "+15550002" }, message.recipients);

			var results = new List<MessageComposeResult>();
			message.DidFinish += (sender, e) => results.Add(e.result);
			// Each result is sent as its integer value, in this order, and the event must hand
			// them back in the same order.
			foreach (MessageComposeResult result in new[] { MessageComposeResult.Sent, MessageComposeResult.Cancelled, MessageComposeResult.Failed }) {
				Device.UPStub_finish(message.Uuid, "{\"result\":" + (int)result + "}");
			}
			Assert.Equal(new[] { MessageComposeResult.Sent, MessageComposeResult.Cancelled, MessageComposeResult.Failed }, results);

			var own = new MessageDelegate();
			var other = new MFMessageComposeViewController();
			other.messageComposeDelegate = own;
			// Result value 1 must reach the custom delegate as Sent, with the controller passed as
			// the first argument.
			Device.UPStub_finish(other.Uuid, "{\"result\":1}");
			Assert.Equal(Tuple.Create(other, MessageComposeResult.Sent), Assert.Single(own.calls));
		}

		[Fact]
		public void TextMessageAvailabilityEvents() {
			var message = new MFMessageComposeViewController();
			var other = new MFMessageComposeViewController();
			string name = MFMessageComposeViewController.MFMessageComposeViewControllerTextMessageAvailabilityDidChangeNotification;
			string userInfo = "{\"" + MFMessageComposeViewController.TextMessageAvailabilityKey + "\":true}";
			var seen = new List<string>();
			// Subscribed only on message: records whether the sender is message and the
			// availability value read from userInfo.
			EventHandler<NSNotificationEventArgs> onOne = (sender, e) => seen.Add("one " + (sender == message) + " " + e.userInfo[MFMessageComposeViewController.TextMessageAvailabilityKey]);
			EventHandler<NSNotificationEventArgs> onAny = (sender, e) => seen.Add("any " + (sender == message));
			EventHandler<NSNotificationEventArgs> onAll = (sender, e) => seen.Add("all " + e.name);
			message.TextMessageAvailabilityDidChange += onOne;
			// AllInstances hears this notification from any controller, so the sender check tells
			// the two posts apart.
			MFMessageComposeViewController.AllInstances.TextMessageAvailabilityDidChange += onAny;
			// AllNotifications on message hears every name that message posts, including ones with
			// no specific event.
			message.AllNotifications += onAll;

			Device.UPStub_post(name, message.Uuid, userInfo);
			Device.UPStub_post(name, other.Uuid, userInfo);
			// This post has no userInfo, and only onAll matches it.
			Device.UPStub_post("OtherNotification", message.Uuid, null);
			message.TextMessageAvailabilityDidChange -= onOne;
			MFMessageComposeViewController.AllInstances.TextMessageAvailabilityDidChange -= onAny;
			message.AllNotifications -= onAll;
			// Posted after all three handlers are removed, so it adds nothing to seen.
			Device.UPStub_post(name, message.Uuid, userInfo);

			// Sorting makes the check independent of handler order. The first post yields "one
			// True True", "any True" and "all " plus the name. The post from other yields "any
			// False". The unrelated name yields "all OtherNotification".
			Assert.Equal(new[] { "all " + name, "all OtherNotification", "any False", "any True", "one True True" }, seen.OrderBy(s => s));
		}

		[Fact]
		public void ShareSheet() {
			var url = new NSURL("https://example.com/share");
			var image = new UIImage(new NSData(new byte[] { 7 }));
			// The items mix a plain string with wrapped objects, and the second argument is null.
			var sheet = new UIActivityViewController(new object[] { "Look at this", url, image }, null);
			sheet.excludedActivityTypes = new object[] { UIActivity.TypePrint, UIActivity.TypeMail };

			// The device describes the string as itself and each wrapped object as a _class and
			// _uuid reference.
			var items = JArray.Parse("[\"Look at this\",{\"_class\":\"NSURL\",\"_uuid\":\"" + url.Uuid + "\"},{\"_class\":\"UIImage\",\"_uuid\":\"" + image.Uuid + "\"}]");
			Assert.True(JToken.DeepEquals(items, Device.Describe(sheet.Uuid)["activityItems"]));
			Assert.Equal(new object[] { UIActivity.TypePrint, UIActivity.TypeMail }, sheet.excludedActivityTypes);

			var results = new List<Tuple<string, bool>>();
			sheet.completionHandler = (activityType, completed) => results.Add(Tuple.Create(activityType, completed));
			Device.UPStub_finish(sheet.Uuid, "{\"activityType\":\"" + UIActivity.TypeMail + "\",\"completed\":true}");
			// A null activity type with completed false must reach the handler as a null string.
			Device.UPStub_finish(sheet.Uuid, "{\"activityType\":null,\"completed\":false}");
			Assert.Equal(new[] { Tuple.Create(UIActivity.TypeMail, true), Tuple.Create((string)null, false) }, results);
		}
	}
}
