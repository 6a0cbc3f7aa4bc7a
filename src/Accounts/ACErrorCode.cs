using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Accounts
{
	/// <summary>
	/// Values 4 to 8 follow implicitly from AccountAuthenticationFailed being 3.
	/// </summary>
	public enum ACErrorCode
	{
		Unknown	= 1, // a lame, generic error for when more specific information isn't available
		AccountMissingRequiredProperty	= 2,
		AccountAuthenticationFailed	= 3, // user's password or other credentials are wrong
		/// <summary>
		/// Implicitly 4; inserting a member above would shift every later code.
		/// </summary>
		AccountTypeInvalid, // the operation wasn't run on an account of the right type. for instance, sending a weibo update from a twitter account
		AccountAlreadyExists,
		AccountNotFound, // the specified account could not be found
		PermissionDenied, // to perform the requested operation, permission from the user is needed
		AccessInfoInvalid //the requested operation couldn't be completed because properties that access permission depends on were bad. for instance, on weibo if the uid was missing or wrong
	};

#pragma warning disable 109

} // namespace
