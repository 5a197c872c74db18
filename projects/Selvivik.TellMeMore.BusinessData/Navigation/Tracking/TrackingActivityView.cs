/*
 * Carries an activity's completion flag and percent-correct view for DataContract serialization;
 * with no constructor, Completed starts false and PercentCorrect starts null.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Tracking
{
	[DataContract]
	public class TrackingActivityView
	{
		private bool _completed;
		private PercentView _percentCorrect;

		[DataMember]
		public bool Completed
		{
			get { return _completed; }
			set { _completed = value; }
		}

		[DataMember]
		public PercentView PercentCorrect
		{
			get { return _percentCorrect; }
			set { _percentCorrect = value; }
		}
	}
}
