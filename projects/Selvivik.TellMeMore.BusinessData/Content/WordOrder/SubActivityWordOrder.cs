/*
 * Sub-activity data for a word-order exercise: a serialized collection of Sentence objects holding
 * the exercise's words.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Content.WordOrder
{
	[DataContract]
	public class SubActivityWordOrder: SubActivity
	{
		#region Fields

		private Collection<Sentence> _words;
		
		#endregion Fields

		#region Properties

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		[DataMember]
		public Collection<Sentence> Words
		{
			get {	return _words;}
			set {	_words = value;}
		}
				
		#endregion Properties

		#region Constructors
				
		public SubActivityWordOrder()
		{
			// Starts empty; SubActivityWordOrderWithReco and SubActivityWordOrderWithoutReco
			// inherit this list, and the former's constructor runs after this one.
			_words = new Collection<Sentence>();
		}
		#endregion Constructors
	}
}
