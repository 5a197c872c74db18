/*
 * Builds a grammar point from a title, a list of subpoint titles and two lists of GrammarPart, one
 * for parts and one for translations. Each GrammarPart holds an image and a list of integers named
 * as subpoints, and nothing here checks those integers against SubPointTitles. Both classes fill
 * every member in their constructors, so new instances have no null members.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.Types;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    public class GrammarPart
    {
        private Medium _image;

        /// <summary>
        /// Plain integers with no range check: a value of 7 is kept even when the GrammarPoint
        /// holding this part has only three subpoint titles.
        /// </summary>
        private Collection<int> _subPointList;

        [DataMember]
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> SubPointList
        {
            get { return _subPointList; }
            set { _subPointList = value; }
        }

        public GrammarPart()
        {
            _image = new Medium();
            _subPointList = new Collection<int>();
        }
    }

    [DataContract]
    public class GrammarPoint
    {
        private Sentence _pointTitle;

        private Collection<Sentence> _subPointTitles;

        private Collection<GrammarPart> _parts;

        /// <summary>
        /// Uses the same GrammarPart type as Parts, so each translation carries its own image and
        /// its own subpoint list.
        /// </summary>
        private Collection<GrammarPart> _translations;

        [DataMember]
        public Sentence PointTitle
        {
            get { return _pointTitle; }
            set { _pointTitle = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> SubPointTitles
        {
            get { return _subPointTitles; }
            set { _subPointTitles = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<GrammarPart> Parts
        {
            get { return _parts; }
            set { _parts = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<GrammarPart> Translations
        {
            get {return _translations;}
            set {_translations = value;}
        }

        /// <summary>
        /// Every member gets a fresh instance, so two new points share no title or list unless a
        /// setter later puts the same object into both.
        /// </summary>
        public GrammarPoint()
        {
            _pointTitle = new Sentence();
            _subPointTitles = new Collection<Sentence>();
            _parts = new Collection<GrammarPart>();
            _translations = new Collection<GrammarPart>();
        }
    }
}
