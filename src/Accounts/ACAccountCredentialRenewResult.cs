using System;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Accounts
{
	/// <summary>
	/// This result is returned by the renewCredentialsForAccount:handler method, indicate if the request was processed or not by the delegate.
	/// 
	/// </summary>
	[Flags]
	public enum ACAccountCredentialRenewResult
	{
		/// <summary>
		/// Credentials renewed
		/// </summary>
		Renewed = 0,  // New credentials are available.
		/// <summary>
		/// Credentials rejected
		/// </summary>
		Rejected = 1,  // Authentication credentials are invalid.
		/// <summary>
		/// Some error occured
		/// </summary>
		Failed = 2  // If there was an error while renewing valid credentials were not available.  
	};

#pragma warning disable 109

} // namespace
