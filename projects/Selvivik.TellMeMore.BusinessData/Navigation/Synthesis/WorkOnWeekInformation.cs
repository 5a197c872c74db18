/*
 * Describes one week of work: week number and year, a duration, From and To strings and a month
 * string; instances are collected in SynthesisOfConnections.WeeklyWork. Only Duration is
 * initialized, to an empty TimeSpanView, so the strings start null and the two integers start at
 * 0. The strings hold whatever text a caller supplies, and nothing here formats or checks them.
 */
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    public class WorkOnWeekInformation
    {
        private int _weekNumber;
        private int _year;
        private TimeSpanView _duration;
        private string _from;
        private string _to;
		private string _month;

        public int WeekNumber
        {
            get { return _weekNumber; }
            set { _weekNumber = value; }
        }

        public int Year
        {
            get { return _year; }
            set { _year = value; }
        }

        public TimeSpanView Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

		public string Month
		{
			get { return _month; }
			set { _month = value; }
		}

        public WorkOnWeekInformation()
        {
			_duration = new TimeSpanView();
        }
    }
}
