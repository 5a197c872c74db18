/*
 * Extends Activity with the words-and-functions exercise's instruction and its
 * GrammaticalNatureType, which stays Undefined until set.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions
{
	[DataContract]
	public class ActivityWordAndFunctions: Activity
	{
		private Instruction _instruction;
		private GrammaticalNatureType _grammaticalNatureType;

		public Instruction Instruction
		{
			get { return _instruction; }
			set { _instruction = value; }
		}

		public GrammaticalNatureType GrammaticalNatureType
		{
			get { return _grammaticalNatureType; }
			set { _grammaticalNatureType = value; }
		}

		public ActivityWordAndFunctions()
		{
			// Gives a new activity a blank Instruction so callers can read it without a null
			// check; the setter can still replace it with null.
			_instruction = new Instruction();
		}
	}
}
