using System;
using TELREVIK.iOS.Native.Accounts;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.Twitter
{
	/// <summary>
	/// Same values as SLRequestMethod: GET 0, POST 1, DELETE 2.
	/// </summary>
	[Flags]
	public enum TWRequestMethod
	{
		POST   = 1,
		DELETE = 2,
		GET    = 0
	}
}
