/*
 * Holds a start date and an end date for an identified item and exposes their difference as
 * Duration. The id is passed to the BusinessDataWithId base. The dates are set in the constructor
 * and stay writable through their properties, so Duration changes whenever either date changes.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Types
{
	[DataContract]
	public class Period : BusinessDataWithId
	{
		#region Members

		private DateTime _startDate;
		private DateTime _endDate;

		#endregion Members

		#region Properties

		[DataMember]
		public DateTime StartDate
		{
			get { return _startDate; }
			set { _startDate = value; }
		}

		[DataMember]
		public DateTime EndDate
		{
			get { return _endDate; }
			set { _endDate = value; }
		}

		[DataMember]
		public TimeSpan Duration
		{
			// Computed from the two dates on each read; it is negative when EndDate is earlier
			// than StartDate.
			get { return EndDate - StartDate; }
			// A DataMember property needs a set accessor for the data contract serializer. This
			// one throws away the value it reads, so after deserialization Duration still follows
			// the two dates.
			private set { }
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// With no parameterless constructor, only this path sets the dates in code. A deserialized
		/// Period skips it and takes its id and dates from the data.
		/// </summary>
		public Period(SelvivikId id, DateTime startDate, DateTime endDate) : base(id)
		{
			_startDate = startDate;
			_endDate = endDate;
		}

		#endregion Constructors
	}
}
