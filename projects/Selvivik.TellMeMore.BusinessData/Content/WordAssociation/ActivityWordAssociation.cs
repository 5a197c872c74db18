/*
 * Activity data for the word-association exercise, with its Instruction and a WordAssociationType,
 * both marked DataMember for data contract serialization.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordAssociation
{
	[DataContract]
	public class ActivityWordAssociation: Activity
	{
		private Instruction _instruction;
		private WordAssociationType _instructionType;

		[DataMember]
		public Instruction Instruction
		{
			get { return _instruction; }
			set { _instruction = value; }
		}
		
		[DataMember]
		public WordAssociationType InstructionType
		{
			get { return _instructionType; }
			set { _instructionType = value; }
		}

		public ActivityWordAssociation()
		{
			// A data contract serializer builds objects without running this constructor, so after
			// deserialization Instruction holds only what the data carried.
			_instruction = new Instruction();
		}
	}
}
