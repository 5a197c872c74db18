/*
 * Activity data for the words-and-themes exercise; its constructor gives it a blank Instruction,
 * which the setter may replace.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAndThemes
{
	[DataContract]
	public class ActivityWordAndThemes: Activity
	{
		private Instruction _instruction;

		public Instruction Instruction
		{
			get { return _instruction; }
			set { _instruction = value; }
		}

		public ActivityWordAndThemes()
		{
			_instruction = new Instruction();
		}
	}
}
