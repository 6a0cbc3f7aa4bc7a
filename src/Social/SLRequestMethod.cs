/*
 * HTTP methods for SLRequest, sent to native code as ints.
 */
using System;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.Social
{
	[Flags]
	public enum SLRequestMethod
	{
		GET    = 0,
		DELETE = 2,
		POST   = 1
	}
}
