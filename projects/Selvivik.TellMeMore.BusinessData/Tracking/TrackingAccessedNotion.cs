/*
 * Records when a notion was last accessed and in which navigation mode, as a data contract. A new
 * instance starts with an empty notion id, the Undefined mode and the local time of construction.
 * Only the three properties marked DataMember are serialized; the backing fields themselves are
 * not.
 */
using System;

using Selvivik.Types;

using Selvivik.TellMeMore.Types;

using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	[DataContract]
	public class TrackingAccessedNotion
	{
		#region Fields
		private SelvivikId		_notionId;
		private NavigationMode	_mode;
		private DateTime		_lastAccessedDate;
		#endregion Fields

		#region Properties
		[DataMember]
		public SelvivikId NotionId
		{
			get { return _notionId; }
			set { _notionId = value; }
		}

		[DataMember]
		public NavigationMode Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		[DataMember]
		public DateTime LastAccessedDate
		{
			get { return _lastAccessedDate; }
			set { _lastAccessedDate = value; }
		}
		#endregion Properties

		#region Constructors
		public TrackingAccessedNotion()
		{
			_notionId			= SelvivikId.Empty;
			_mode				= NavigationMode.Undefined;
			// DateTime.Now gives local time, not UTC, so compare it only with other local-time
			// values.
			_lastAccessedDate	= DateTime.Now;
		}
		#endregion Constructors
	}
}
