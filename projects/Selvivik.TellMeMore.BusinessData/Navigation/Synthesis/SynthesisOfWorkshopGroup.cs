/*
 * Groups workshop syntheses under a shared title and presentation style, forming the level between
 * SynthesisOfFreeMode and SynthesisOfWorkshop. All three members start non-null: empty strings and
 * an empty collection. The collection has a public setter under the CA2227 suppression, so it can
 * be swapped or set to null after construction, and DataMember serializes it with the other
 * properties.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
	[DataContract]
	public class SynthesisOfWorkshopGroup
	{
		private string _title;
		private string _presentationStyle;
		private Collection<SynthesisOfWorkshop> _synthesisOfWorkshops;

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
		[SuppressMessage("Microsoft.Usage",
			"CA2227:CollectionPropertiesShouldBeReadOnly",
			Justification = "Design required for service exposition")]
		public Collection<SynthesisOfWorkshop> SynthesisOfWorkshops
		{
			get { return _synthesisOfWorkshops; }
			set { _synthesisOfWorkshops = value; }
		}

		public SynthesisOfWorkshopGroup()
		{
			// Defaults for Title, PresentationStyle and SynthesisOfWorkshops
			_title = string.Empty;
			_presentationStyle = string.Empty;
			_synthesisOfWorkshops = new Collection<SynthesisOfWorkshop>();
		}
	}
}
