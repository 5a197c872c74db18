using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
	/// <summary>
	/// No member carries DataMember, so with DataContractSerializer none of these properties is
	/// serialized. There is no constructor: every field starts null.
	/// </summary>
	[DataContract]
	public class SynthesisOfSequence
	{
		private string _title;
		private Medium _thumbnail;
		private PercentView _percentDone;
		private PercentView _percentCorrect;
		private TimeSpanView _elapsedTime;

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public Medium Thumbnail
		{
			get { return _thumbnail; }
			set { _thumbnail = value; }
		}

		public PercentView PercentDone
		{
			get { return _percentDone; }
			set { _percentDone = value; }
		}

		public PercentView PercentCorrect
		{
			get { return _percentCorrect; }
			set { _percentCorrect = value; }
		}

		public TimeSpanView ElapsedTime
		{
			get { return _elapsedTime; }
			set { _elapsedTime = value; }
		}
	}
}
