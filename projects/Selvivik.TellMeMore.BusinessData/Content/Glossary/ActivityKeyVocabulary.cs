/*
 * A list-of-content activity that adds one serialized instruction, which the constructor creates
 * empty. The inherited ContentReferences list is created lazily by its own getter.
 */
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ListOfContent;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    /// <summary>
    /// TMM Activity key vocabulary : a list content Activity. Defines a key vocabulary.
    /// </summary>
    [DataContract]
    public class ActivityKeyVocabulary : ActivityListOfContent
    {
        private Instruction _instruction;

        public ActivityKeyVocabulary()
        {
			_instruction = new Instruction();
        }

        /// <summary>
        /// The setter accepts any value, including null, and replaces the instance made in the
        /// constructor.
        /// </summary>
        [DataMember]
		public Instruction Instruction
		{
            get { return _instruction; }
            set { _instruction = value; }
		}
    }
}
