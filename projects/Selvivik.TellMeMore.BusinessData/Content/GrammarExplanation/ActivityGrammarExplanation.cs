using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ListOfContent;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation
{
    /// <summary>
    /// Stores a set of Grammar Point Categories
    /// </summary>
    [DataContract]
    public class ActivityGrammarExplanation : ActivityGrammar
    {
        /// <summary>
        /// Private variable
        /// </summary>
        private Collection<GrammarPointCategory> _grammarPointCategories;

        /// <summary>
        /// Private variable
        /// </summary>
        private Collection<LibraryLevelName> _levels;

        /// <summary>
        /// The GrammarPointCategory attribute
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<GrammarPointCategory> GrammarPointCategories
        {
            // Getter and setter hand out the same collection instance, so callers that add to the
            // returned collection change this activity directly.
            get { return _grammarPointCategories; }
            // The setter accepts null; the constructor default is replaced entirely rather than
            // merged.
            set { _grammarPointCategories = value; }
        }

        /// <summary>
        /// The GrammarLevels attribute
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<LibraryLevelName> Levels
        {
            // The same live collection is returned on every call, so edits made through it are
            // kept.
            get { return _levels; }
            // Null is accepted here and replaces the empty collection built in the constructor.
            set { _levels = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivityGrammarExplanation() : base()
        {
            // DataContractSerializer does not run constructors, so after deserialization these
            // collections hold only what the payload carried, and they are null if the member was
            // absent.
            _levels = new Collection<LibraryLevelName>();
            _grammarPointCategories = new Collection<GrammarPointCategory>();
        }
    }

    /// <summary>
    /// Stores a set of Grammar Point Categories
    /// </summary>
    [DataContract]
    public class ActivityKeyGrammarExplanations : ActivityListOfContent
    {
        /// <summary>
        /// Private variable
        /// </summary>
        private Instruction _instruction;
        /// <summary>
        /// Constructor
        /// </summary>
        public ActivityKeyGrammarExplanations()
            : base()
        {
            // A default Instruction is built so a new instance never starts with a null
            // instruction; deserialization bypasses this line.
            _instruction = new Instruction();
        }

        /// <summary>
        /// The main instruction
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }
    }

    /// <summary>
    /// Stores a hierarchical set of Grammar Point
    /// </summary>
    [DataContract]
    public class GrammarPointCategory
    {
        /// <summary>
        /// (This)Category id
        /// </summary>
        private SelvivikId _id;

        /// <summary>
        /// Category's sub-GrammarPointCategories
        /// </summary>
        private Collection<GrammarPointCategory> _grammarPointSubcategories;

        /// <summary>
        /// Category's title, language depending
        /// </summary>
        private Sentence _title;

        /// <summary>
        /// Category's id
        /// </summary>
        [DataMember]
        public SelvivikId Id
        {
            // Id, subcategories and title carry the DataMember attribute on this DataContract class,
            // so DataContractSerializer carries them.
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Category's sub-GrammarPointCategories
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<GrammarPointCategory> GrammarPointSubcategories
        {
            // The tree nests through this collection; nothing here limits its depth or prevents a
            // category from containing itself.
            get { return _grammarPointSubcategories; }
            set { _grammarPointSubcategories = value; }
        }

        /// <summary>
        /// Category's title, language depending
        /// </summary>
        [DataMember]
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GrammarPointCategory()
        {
            // Each category starts with an empty child list, so a leaf is a category with zero
            // subcategories rather than a null one.
            _grammarPointSubcategories = new Collection<GrammarPointCategory>();
            _title = new Sentence();
            // A new category is identified by SelvivikId.Empty until an id is assigned.
            _id = SelvivikId.Empty;
        }
    }
}
