/*
 * Holds the tracking state shared by every kind of activity: learning project, activity instance,
 * navigation mode, activity type and its parameters. The subclasses add their own identifiers and
 * defaults on top of it.
 */
using Selvivik.Types;

using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	public class TrackingActivity
	{
		#region Fields
		private SelvivikId _learningProjectId;
		private SelvivikId _activityInstanceId;
		private NavigationMode _navigationMode;
		private ActivityType _typeOfActivity;

		private ActivityParameters _activityParameters;
		#endregion Fields

		#region Properties
		public SelvivikId LearningProjectId
		{
			get { return _learningProjectId; }
			set { _learningProjectId = value; }
		}

		public SelvivikId ActivityInstanceId
		{
			get { return _activityInstanceId; }
			set { _activityInstanceId = value; }
		}

		public NavigationMode NavigationMode
		{
			get { return _navigationMode; }
			set { _navigationMode = value; }
		}

		public ActivityType ActivityType
		{
			get { return _typeOfActivity; }
			set { _typeOfActivity = value; }
		}

		public ActivityParameters ActivityParameters
		{
			get { return _activityParameters; }
			set { _activityParameters = value; }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Sets nothing, so every field keeps the default value of its type; none of them becomes
		/// SelvivikId.Empty here.
		/// </summary>
		public TrackingActivity()
		{
		}
		#endregion Constructors
	}
}
