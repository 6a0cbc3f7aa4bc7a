/*
 * Outcome codes for a message compose screen: cancelled, sent or failed.
 */
using System;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.MessageUI
{
	[Flags]
	public enum MessageComposeResult
	{
		Cancelled = 0,   
		Sent  = 1,
		Failed = 2		
	}
}
