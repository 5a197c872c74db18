/*
 * Sub-activity data for a writing exercise: an instruction, a Medium, a text medium string and a
 * list of solution strings, all marked DataMember.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.Writing
{
	[DataContract]
	public class SubActivityWriting : SubActivity
	{
		#region Fields

		private Instruction _instruction;
		private Medium _medium;
		/// <summary>
		/// Plain text kept alongside the Medium object; the two are separate fields and nothing
		/// here keeps them in step.
		/// </summary>
		private string _textMedium;
		private Collection<string> _solutions;

		#endregion Fields

		#region Properties

		[DataMember]
		public Instruction Instruction
		{
			get { return _instruction; }
			set { _instruction = value; }
		}

		[DataMember]
		public Medium Medium
		{
			get { return _medium; }
			set { _medium = value; }
		}

		[DataMember]
		public string TextMedium
		{
			get { return _textMedium; }
			set { _textMedium = value; }
		}

		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		[DataMember]
		public Collection<string> Solutions
		{
			get { return _solutions; }
			set { _solutions = value; }
		}
				
		#endregion Properties

		#region Constructors

		public SubActivityWriting()
		{
			_instruction = new Instruction();
			_medium = new Medium();
			_textMedium = string.Empty;
			_solutions = new Collection<string>();
		}
		
		#endregion Constructors

	}
}
