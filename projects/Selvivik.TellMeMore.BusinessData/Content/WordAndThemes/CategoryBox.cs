/*
 * A theme box of the words-and-themes exercise: an id, a title sentence and the sentences placed
 * under it.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAndThemes
{
	[DataContract]
	public class CategoryBox
	{
		#region Fields

		/// <summary>
		/// SubActivityWordAndThemes uses this class both for its themed boxes and for its
		/// SourceBox.
		/// </summary>
		private Collection<Sentence> _categorySentences;
		private Sentence _title;
		private SelvivikId _id;

		#endregion

		#region Properties
		/// <summary>
		/// SelvivikId default applies until assigned; the constructor leaves it unset.
		/// </summary>
		public SelvivikId Id
		{
			get { return _id; }
			set { _id = value; }
		}

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		public Collection<Sentence> CategorySentences
		{
			get { return _categorySentences; }
			set { _categorySentences = value; }
		}

		public Sentence Title
		{
			get { return _title; }
			set { _title = value; }
		}

		#endregion

		#region Constructor

		public CategoryBox()
		{
			// Both start non-null, so a fresh box reads as zero sentences and an empty title; Id
			// is not touched here.
			_categorySentences = new Collection<Sentence>();
			_title = new Sentence();
		}
		#endregion
	}
}
