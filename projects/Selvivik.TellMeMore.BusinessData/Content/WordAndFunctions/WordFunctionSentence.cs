/*
 * A Sentence that can also name the category box it belongs to, through a SelvivikId and a flag.
 */
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions
{
	[DataContract]
	public class WordFunctionSentence : Sentence
	{
		SelvivikId _categoryId;
		/// <summary>
		/// Kept apart from CategoryId: nothing here stops true with a default id or false with a
		/// set one.
		/// </summary>
		bool _hasCategory;

		public SelvivikId CategoryId
		{
			get { return _categoryId; }
			set { _categoryId = value; }
		}

		public bool HasCategory
		{
			get { return _hasCategory; }
			set { _hasCategory = value; }
		}
	}
}
