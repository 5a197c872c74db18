/*
 * A category box of the words-and-functions exercise, holding an id and a title sentence.
 */
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions
{
	[DataContract]
	public class CategoryBox
	{
		#region Fields

		private SelvivikId _id;
		private Sentence _title;

		#endregion

		#region Properties

		public SelvivikId Id
		{
			get { return _id; }
			set { _id = value; }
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
			// Only the title is created here; Id keeps the SelvivikId default until a caller
			// assigns it.
			_title = new Sentence();
		}
		#endregion
	}
}
