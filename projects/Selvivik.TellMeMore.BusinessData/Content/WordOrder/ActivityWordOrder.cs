/*
 * Activity data for word-order exercises; the with-Reco and without-Reco activity types derive
 * from it and add nothing.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.WordOrder
{
	[DataContract]
	public class ActivityWordOrder: Activity
	{
		private Instruction _instruction;

		[DataMember]
		public Instruction Instruction
		{
			get { return _instruction; }
			set { _instruction = value; }
		}

		public ActivityWordOrder()
		{
			_instruction = new Instruction();
		}
	}
}
