/*
 * Holds a sequence's objectives as plain data for a data contract: a context string, two string
 * lists and two dictionaries that map a string key to a list of strings. Each property only reads
 * or writes its field, so a caller gets the stored collection instance itself, and any change it
 * makes is shared. The class declares no constructor, so every field stays null until a setter or
 * the serializer assigns it.
 */
using Selvivik.Types;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode
{
    /// <summary>
    /// Sequence objective operations
    /// </summary>
    [DataContract]
    public class SequenceObjective
    {
        #region Fields

        private string _context;
        private Collection<string> _contextRelatedFunctions;
        private Collection<string> _skills;
        /// <summary>
        /// Each key maps to its own Collection; Dictionary.Add throws when a key is added twice,
        /// while the indexer replaces the earlier list.
        /// </summary>
        private Dictionary<string, Collection<string>> _grammarPoints;
        private Dictionary<string, Collection<string>> _indexedObjectives;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        [DataMember]
        public string Context
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Gets or sets the context related functions.
        /// </summary>
        /// <value>The context related functions.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<string> ContextRelatedFunctions
        {
            get { return _contextRelatedFunctions; }
            // Setting a collection swaps the reference rather than copying the items, so later
            // changes the caller makes to that list show through this property.
            set { _contextRelatedFunctions = value; }
        }

        /// <summary>
        /// Gets or sets the skills.
        /// </summary>
        /// <value>The skills.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<string> Skills
        {
            get { return _skills; }
            set { _skills = value; }
        }

        /// <summary>
        /// Gets or sets the grammar points.
        /// </summary>
        /// <value>The grammar points.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Code remains readable enough.")]
        public Dictionary<string, Collection<string>> GrammarPoints
        {
            get { return _grammarPoints; }
            // Replacing the dictionary drops every key it held before; if null is assigned here,
            // readers must check for null before looking up a key.
            set { _grammarPoints = value; }
        }
        
        /// <summary>
        /// Gets or sets the indexed objectives.
        /// </summary>
        /// <value>The indexed objectives.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Code remains readable enough.")]
        public Dictionary<string, Collection<string>> IndexedObjectives
        {
            get { return _indexedObjectives; }
            set { _indexedObjectives = value; }
        }

        #endregion Properties
    }
}
