/*
 * Sub-activity data for the words-and-functions exercise: the category boxes, the source
 * sentences, each a WordFunctionSentence that can carry a category id, and a count of items to
 * place.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions
{
	[DataContract]
	public class SubActivityWordAndFunctions : SubActivity
	{
		#region Fields
		private Collection<CategoryBox> _categoryBoxes;
		private Collection<WordFunctionSentence> _sourceSentences;
		/// <summary>
		/// Starts at zero; nothing here checks it against the size of either collection.
		/// </summary>
		private int _itemsToPlaceCount;
		#endregion

		#region Properties
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		public Collection<CategoryBox> CategoryBoxes
		{
			get { return _categoryBoxes; }
			set { _categoryBoxes = value; }
		}

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		public Collection<WordFunctionSentence> SourceSentences
		{
			get { return _sourceSentences; }
			set { _sourceSentences = value; }
		}

		public int ItemsToPlaceCount
		{
			get { return _itemsToPlaceCount; }
			set { _itemsToPlaceCount = value; }
		}

		#endregion

		#region Constructor
		public SubActivityWordAndFunctions()
		{
			// Both collections start empty rather than null, and the setters can swap in another
			// collection or null.
			_categoryBoxes = new Collection<CategoryBox>();
			_sourceSentences = new Collection<WordFunctionSentence>();
		}
		#endregion
	}
}
