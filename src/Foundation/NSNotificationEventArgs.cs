using System;
using System.Collections.Generic;

namespace TELREVIK.iOS.Native.Foundation
{
	/// <summary>
	/// What a notification carries: its name and its userInfo.
	/// </summary>
	public class NSNotificationEventArgs : EventArgs
	{
		public readonly string name;
		public readonly Dictionary<object, object> userInfo;


		public NSNotificationEventArgs(string name, Dictionary<object, object> userInfo) {
			this.name = name;
			this.userInfo = userInfo;
		}
	}
}
