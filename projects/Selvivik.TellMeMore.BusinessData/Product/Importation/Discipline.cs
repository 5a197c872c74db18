/*
 * Holds one discipline id and the list of language ids tied to it. XmlSerializer maps these to a
 * disciplineId attribute and a languages element with one language child per id. Neither
 * constructor copies or checks its inputs, so each field stays null until it is set.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Discipline with its associated language ids
    /// </summary>
    [Serializable()]
    public class Discipline
    {
        #region private fields
        string _disciplineId;
        /// <summary>
        /// Null after the empty constructor, and filled only when a languages element is read. The
        /// list passed to the two-argument constructor is stored as is, so later changes the caller
        /// makes to that list show here too.
        /// </summary>
        Collection<string> _languages;
        #endregion

        #region public properties

        /// <summary>
        /// id of the discipline
        /// </summary>
        [XmlAttribute("disciplineId")]
        public string DisciplineId
        {
            get { return this._disciplineId; }
            set { this._disciplineId = value; }
        }
      
        /// <summary>
        /// Associated language ids
        /// </summary>
        [XmlArray(ElementName = "languages")]
        [XmlArrayItem(ElementName = "language")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
             Justification = "Necessary for Serialization")]
        public Collection<string> Languages
        {
            get { return this._languages; }
            set { this._languages = value; }
        }
        #endregion

        #region Constructors
       
        /// <summary>
        /// empty constructor
        /// </summary>
         public Discipline()
         {
         }

        /// <summary>
         /// constructor
        /// </summary>
        /// <param name="disciplineId"></param>
        /// <param name="languages"></param>
        public Discipline(string disciplineId, Collection<string> languages)
        {
            this._disciplineId = disciplineId;
            this._languages = languages;
        }

        #endregion
    }
}
