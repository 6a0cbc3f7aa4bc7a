using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.MessageUI
{
	/// <summary>
	/// Sent is 2 and Failed is 3, so the declaration order is not the numeric order.
	/// </summary>
	public enum MFMailComposeResult
	{
		Cancelled = 0,
		Saved = 1,
		Failed = 3,
		Sent = 2
	};

	public enum MFMailComposeErrorCode
	{
		SendFailed = 1,
		SaveFailed = 0
	};
}
