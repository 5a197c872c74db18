/*
 * Sub-activity data for the words-and-themes exercise: a list of category boxes, a separate source
 * box of the same type, and a count of items to place.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAndThemes
{
	[DataContract]
	public class SubActivityWordAndThemes: SubActivity
	{
		#region Fields

		private Collection<CategoryBox> _categoryBoxes;
		/// <summary>
		/// Defaults to zero; no code here relates it to the number of sentences in the boxes.
		/// </summary>
		private int _itemsToPlaceCount;
		private CategoryBox _sourceBox;
		#endregion

		#region Properties
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		public Collection<CategoryBox> CategoryBoxes
		{
			get { return _categoryBoxes; }
			set { _categoryBoxes = value; }
		}
		
		public int ItemsToPlaceCount
		{
			get { return _itemsToPlaceCount; }
			set { _itemsToPlaceCount = value; }
		}
		
		public CategoryBox SourceBox
		{
			get { return _sourceBox; }
			set { _sourceBox = value; }
		}
	
		#endregion

		#region Constructor
		public SubActivityWordAndThemes()
		{
			_categoryBoxes = new Collection<CategoryBox>();
			// Like the box list, the source box starts as a fresh empty CategoryBox rather than
			// null.
			_sourceBox = new CategoryBox();
		}
		#endregion
	}
}
