/*
 * Reports free-mode results as a DataContract: an elapsed time and a collection of workshop-group
 * syntheses, each holding its own workshop syntheses. The constructor starts with an empty
 * TimeSpanView and an empty collection, but the collection keeps a public setter under the CA2227
 * suppression, so a deserializer or caller can replace it, even with null.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
	[DataContract]
	public class SynthesisOfFreeMode
	{
		private TimeSpanView _elapsedTime;
		private Collection<SynthesisOfWorkshopGroup> _synthesisOfWorkshopGroups;

		[DataMember]
		public TimeSpanView ElapsedTime
		{
			get { return _elapsedTime; }
			set { _elapsedTime = value; }
		}

		[DataMember]
		[SuppressMessage("Microsoft.Usage",
			"CA2227:CollectionPropertiesShouldBeReadOnly",
			Justification = "Design required for service exposition")]
		public Collection<SynthesisOfWorkshopGroup> SynthesisOfWorkshopGroups
		{
			get { return _synthesisOfWorkshopGroups; }
			set { _synthesisOfWorkshopGroups = value; }
		}

		public SynthesisOfFreeMode()
		{
			// Default for ElapsedTime and SynthesisOfWorkshopGroups
			_elapsedTime = new TimeSpanView();
			_synthesisOfWorkshopGroups = new Collection<SynthesisOfWorkshopGroup>();
		}
	}
}
