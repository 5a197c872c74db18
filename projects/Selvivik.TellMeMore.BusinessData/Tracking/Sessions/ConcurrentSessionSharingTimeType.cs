namespace Selvivik.TellMeMore.BusinessData.Tracking.Sessions
{
	/// <summary>
	/// The various types of sharing time found between supersessions and subsessions
	/// </summary>
	public enum ConcurrentSessionSharingTimeType
	{
		/// <summary>
		/// New supersession duration will be half old one
		/// </summary>
		HalfAndHalf=0,
		/// <summary>
		/// All duration will go to the old supersession, as new supersession will have 0 duration
		/// </summary>
		AllForOld=1,
		/// <summary>
		/// All duration will go to the new supersession, as old supersession will have 0 duration
		/// </summary>
		AllForNew=2,
		Both = 3,
		BothLastingTime = 4,
		BothLittleBit = 5,
		Cumulative = 6,
		Fifteen = 7,
		FullTime = 8,
		Once = 9,
		SeparateWithNoSharing = 10,
	}
}
