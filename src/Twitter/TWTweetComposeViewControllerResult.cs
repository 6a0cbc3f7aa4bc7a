/*
 * Tweet compose outcomes; the implicit values make Cancelled 0 and Done 1.
 */
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.Twitter
{
	public enum TWTweetComposeViewControllerResult
	{
		Cancelled,
		Done
	 }
}
