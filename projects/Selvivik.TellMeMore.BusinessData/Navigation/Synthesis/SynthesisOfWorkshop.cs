/*
 * Describes one workshop's results for DataContract serialization: its type, title, presentation
 * style, and percent done and correct. The constructor sets the type to WorkshopType.Undefined and
 * both strings to empty, but leaves the two PercentView properties null, unlike SynthesisOfSkill,
 * which creates its PercentView instances. Instances are held in a SynthesisOfWorkshopGroup's
 * collection.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
	[DataContract]
	public class SynthesisOfWorkshop
	{
		private WorkshopType _typeOfWorkshop;
		private string _title;
		private string _presentationStyle;
		private PercentView _percentDone;
		private PercentView _percentCorrect;

		[DataMember]
		public WorkshopType TypeOfWorkshop
		{
			get { return _typeOfWorkshop; }
			set { _typeOfWorkshop = value; }
		}

		[DataMember]
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		[DataMember]
		public string PresentationStyle
		{
			get { return _presentationStyle; }
			set { _presentationStyle = value; }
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

		public SynthesisOfWorkshop()
		{
			// Defaults for TypeOfWorkshop, Title and PresentationStyle
			_typeOfWorkshop = WorkshopType.Undefined;
			_title = string.Empty;
			_presentationStyle = string.Empty;
		}
	}
}
