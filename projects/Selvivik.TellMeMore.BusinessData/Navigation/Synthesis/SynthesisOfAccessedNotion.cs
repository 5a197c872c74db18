/*
 * Reports which kind of notion was accessed, two dates and a page count as a DataContract whose
 * DataMember attributes sit on the properties rather than on the fields. The constructor sets
 * TypeOfNotion to NotionType.Undefined and leaves PageCount at 0.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
	[DataContract]
	public class SynthesisOfAccessedNotion
	{
		private NotionType _typeOfNotion;
        private DateTime _currentDate;
        private DateTime _previousWeekDate;
        private int _pageCount;

		[DataMember]
		public NotionType TypeOfNotion
		{
			get { return _typeOfNotion; }
			set { _typeOfNotion = value; }
		}

        [DataMember]
        public DateTime CurrentDate
        {
            get { return _currentDate; }
            set { _currentDate = value; }
        }

        [DataMember]
        public DateTime PreviousWeekDate
        {
            get { return _previousWeekDate; }
            set { _previousWeekDate = value; }
        }

        [DataMember]
        public int PageCount
        {
            get { return _pageCount; ; }
            set { _pageCount = value; }
        }

		public SynthesisOfAccessedNotion()
		{
			// Default for TypeOfNotion
			_typeOfNotion = NotionType.Undefined;
            // Both dates start at local current time from two separate DateTime.Now reads, so they
            // may differ by a few ticks; nothing here moves PreviousWeekDate back a week.
            _currentDate = DateTime.Now;
            _previousWeekDate = DateTime.Now;
		}
	}
}
