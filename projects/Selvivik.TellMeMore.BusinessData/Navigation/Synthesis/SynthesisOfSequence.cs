using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
	/// <summary>
	/// Every property carries DataMember, so with DataContractSerializer all of these properties are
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

		[DataMember]
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		[DataMember]
		public Medium Thumbnail
		{
			get { return _thumbnail; }
			set { _thumbnail = value; }
		}

		[DataMember]
		public PercentView PercentDone
		{
			get { return _percentDone; }
			set { _percentDone = value; }
		}

		[DataMember]
		public PercentView PercentCorrect
		{
			get { return _percentCorrect; }
			set { _percentCorrect = value; }
		}

		[DataMember]
		public TimeSpanView ElapsedTime
		{
			get { return _elapsedTime; }
			set { _elapsedTime = value; }
		}
	}
}
