using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.UIKit;

namespace TELREVIK.iOS.Native.Social
{
	/// <summary>
	/// Constants used to define the result of the user interaction, used with <see cref="TELREVIK.iOS.Native.Social.SLComposeViewControllerCompletionHandler"/> block when done.
	/// 
	/// </summary>
	public enum SLComposeViewControllerResult
	{
		/// <summary>
		/// Done is 1 and Cancelled is 0; the values, not the declaration order, must match the
		/// native codes.
		/// </summary>
		Done = 1,  
		Cancelled = 0	
	};

#pragma warning disable 109
} // namespace
