namespace Galrovel.Common.Remoting
{
	/// <summary>
	/// The choice a method call failure handler hands back in MethodCallFailureEventArgs.ActionToTake.
	/// </summary>
	public enum ServerUnavailableAction
	{
		/// <summary>
		/// The call ends; CancelUserData travels on, as ServiceCallCancelledException.UserData does.
		/// </summary>
		Cancel,
		/// <summary>
		/// The call goes on through RecoveredPoxy.
		/// </summary>
		Recover,
		/// <summary>
		/// ReturnMessageToReplace is returned instead.
		/// </summary>
		ReplaceReturnMessage
	}
}
