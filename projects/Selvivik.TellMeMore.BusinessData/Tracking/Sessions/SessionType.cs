namespace Selvivik.TellMeMore.BusinessData.Tracking.Sessions
{
	/// <summary>
	/// The type of the session.
	/// </summary>
	public enum SessionType
	{
		/// <summary>
		/// The connection session
		/// </summary>
		ConnectionSession,
		/// <summary>
		/// The session about all the tracking data. Los into account all tracking during the time it exists.
		/// </summary>
		TrackingWorkingSession,
		// The connection session under the name BpUsers starts and refreshes it by (sign-in, heartbeat).
		ServerConnection = ConnectionSession,
		// The working session under the names its callers use (BpActivityBase, SessionDataAccessFactory).
		WebService = TrackingWorkingSession,
		WorkingSession = TrackingWorkingSession,
	}
}
