/*
 * Word-order sub-activity for the Reco variant: the inherited Words plus a collection of string
 * arrays in Transcriptions.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco
{
	[DataContract]
	public class SubActivityWordOrderWithReco : SubActivityWordOrder
	{
		#region Fields

		private Collection<string[]> _transcriptions;
		
		#endregion Fields

		#region Properties

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		[DataMember]
		public Collection<string[]> Transcriptions
		{
			get { return _transcriptions; }
			set { _transcriptions = value; }
		}
				
		#endregion Properties

		#region Constructors
		
		public SubActivityWordOrderWithReco()
		{
			// Runs after the base constructor has created Words; the list starts empty, and
			// nothing here keeps its count equal to Words.Count or limits each array's length.
			_transcriptions = new Collection<string[]>();
		}

		#endregion Constructors
	}
}
