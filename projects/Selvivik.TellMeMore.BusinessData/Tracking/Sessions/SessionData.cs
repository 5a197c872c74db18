using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.Tracking.Views;

namespace Selvivik.TellMeMore.BusinessData.Tracking.Sessions
{
	/// <summary>
	/// Class containing session data and allowing to manage sessions.
	/// </summary>
	public class SessionData
	{
		#region Fields

		private SelvivikId			_id;
		private DateTime			_startDate;
		private DateTime			_endDate;
		private long				_duration; // nubmer of ticks during which the session remained active
		private long				_realDuration; // number of ticks of the session duration
		private DateTime			_lastStartDate; // last lastDuration before the session got ended
		private long				_lastDuration; // number of ticks that lasted the active of the component when it was stopped

		#endregion Fields

		#region Properties

		public SelvivikId Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public DateTime StartDate
		{
			get { return _startDate; }
			set { _startDate = value; }
		}

		public DateTime EndDate
		{
			get { return _endDate; }
			set { _endDate = value; }
		}

		public long Duration
		{
			get { return _duration; }
			set { _duration = value; }
		}

		public long RealDuration
		{
			get { return _realDuration; }
			set { _realDuration = value; }
		}

		public DateTime LastStartDate
		{
			get { return _lastStartDate; }
			set { _lastStartDate = value; }
		}

		public long LastDuration
		{
			get { return _lastDuration; }
			set { _lastDuration = value; }
		}

		#endregion Properties

		#region Constructor

		public SessionData()
			: this(DateTime.Now)
		{}

		/// <summary>
		/// All three dates start equal and both durations are zero, so a freshly built session
		/// already passes IsValid with an empty span.
		/// </summary>
		public SessionData(DateTime currentUtcTime)
		{
			_startDate		= currentUtcTime;
			_endDate		= _startDate;
			_lastStartDate	= _startDate;
			_id				= SelvivikId.Empty;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Checks if the data contained in this session is valid.
		/// </summary>
		/// <returns>True if the session is valid.</returns>
		public bool IsValid()
		{
			if (_duration < 0)
			{
				return false;
			}
			if (_lastDuration < 0)
			{
				return false;
			}
			// The last active stretch is part of the total active time, so it can never exceed
			// Duration.
			if (_lastDuration > _duration)
			{
				return false;
			}
			// Written as a negated >= so any last start earlier than the session start is
			// rejected.
			if (!(_lastStartDate >= _startDate))
			{
				return false;
			}
			// Neither duration may exceed the wall-clock span between start and end; e.g. 10:00 to
			// 10:05 allows at most 3,000,000,000 ticks (300 s at 10,000,000 ticks per second).
			if (_realDuration > (_endDate - _startDate).Ticks)
			{
				return false;
			}
			if (_lastDuration > (_endDate - _startDate).Ticks)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets a boolean indicating if this session is valid.
		/// </summary>
		/// <value>True if the session is valid.</value>
		public bool Valid { get { return IsValid(); } }

		/// <summary>
		/// Provides a string representation of this object; used mainly in debug mode.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			// Durations are stored as raw ticks and wrapped in TimeSpan only so they print as
			// readable time spans.
			return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}, {4}",
				_startDate,
				_endDate,
				new TimeSpan(_realDuration),
				_lastStartDate,
				new TimeSpan(_lastDuration));
		}

		#endregion Methods
	}
}
