/*
 * Data for the glossary activity with lexical families: the instruction, the letters its words
 * start with, and one root LexicalFamily from which the whole family tree hangs. All three start
 * as empty objects, so callers can add letters or families to a newly built instance without null
 * checks. Objects rebuilt by DataContractSerializer skip the constructor and can lack them.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Glossary
{
    /// <summary>
    /// Glossary activity with its instruction, the letters its words start with and the tree of
    /// lexical families (Families is the root family).
    /// </summary>
    [DataContract]
    public class ActivityGlossaryWithFamilies : Activity
    {
        private Instruction _instruction;

        private Collection<string> _alphabet;

        private LexicalFamily _families;

        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<string> Alphabet
        {
            get { return _alphabet; }
            set { _alphabet = value; }
        }

        [DataMember]
        public LexicalFamily Families
        {
            get { return _families; }
            set { _families = value; }
        }

        public ActivityGlossaryWithFamilies()
        {
            _instruction = new Instruction();
            _alphabet = new Collection<string>();
            // Families is a single empty LexicalFamily, the root, rather than a list; child
            // families go inside it.
            _families = new LexicalFamily();
        }
    }
}
