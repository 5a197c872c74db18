using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks
{
    /// <summary>
    /// <para>Stores a sub-activity to be displayed</para>
    /// </summary>
   [DataContract]
    public class SubActivityFillInTheBlanks : SubActivity
    {
       /// <summary>
       /// Array of {@link PartAndHoleList}
       /// </summary>
        private Collection<PartAndHoleList> _partsAndHoles;

       /// <summary>
       /// Other words that should be in the underlined positions
       /// </summary>
       /// <value>Word candidates</value>
        private Collection<Sentence> _words;

       /// <summary>
       /// Array of {@link PartAndHoleList}
       /// </summary>
       [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
       [DataMember]
       public Collection<PartAndHoleList> PartsAndHoles
       {
            // A subactivity can hold several part-and-hole lists, each describing one
            // sentence-like sequence with gaps.
            get { return _partsAndHoles; }
            set { _partsAndHoles = value; }
       }
        
       /// <summary>
       /// Other words that can also be in the underlined positions
       /// </summary>
       [DataMember]
       [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", 
           Justification = "Design required for service exposition")]
       public Collection<Sentence> Words
       {
            // Words are extra candidates for the blanks besides the ones tied by links.
            get { return _words; }
            set { _words = value; }
       }

       /// <summary>
       /// Constructor for FillInTheBlanks subactivity
       /// </summary>
       public SubActivityFillInTheBlanks()
            : base()
       {
            _partsAndHoles = new Collection<PartAndHoleList>();
            // Both collections start empty, not null, for instances built in code.
            _words = new Collection<Sentence>();
       }
    }
}
