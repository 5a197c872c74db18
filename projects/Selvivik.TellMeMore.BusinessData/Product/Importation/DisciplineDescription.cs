namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// discipline description
    /// </summary>
    [Serializable]
    public class DisciplineDescription
    {
        #region Private Fields
        string _disciplineId;
        string _lanResourceId;
        string _lanDescriptionResourceId;        
        #endregion

        #region Public Properties

        /// <summary>
        ///  id of a discipline
        /// </summary>
        [XmlAttribute( AttributeName = "disciplineId" )]    
        public String DisciplineId 
        {
            // Serialized as the "disciplineId" attribute; a null value is left out of the XML and
            // reads back as null.
            get{return this._disciplineId;}
            set{this._disciplineId = value;}							
        }
    
        /// <summary>
        /// title of the discipline
        /// </summary>
        [XmlAttribute( AttributeName = "lanResourceId" )]    
        public String LanResourceId 
        {
            // Holds a resource id for the title, not the title text itself.
            get{return this._lanResourceId;}
            set{this._lanResourceId = value;}							
        }
       
        /// <summary>
        /// description of the discipline
        /// </summary>
        [XmlAttribute( AttributeName = "lanDescriptionResourceId" )]    
        public String LanDescriptionResourceId 
        {
            // Holds a resource id for the description text, which is looked up elsewhere by this
            // key.
            get{return this._lanDescriptionResourceId;}
            set{this._lanDescriptionResourceId = value;}							
        }
      
        #endregion
       
        #region Constructors

        /// <summary>
        /// contructor without parameter, necessary for serialization
        /// </summary>
        public DisciplineDescription() { }

        /// <summary>
        /// The constructor defining all values.
        /// </summary>
        /// <param name="disciplineId"></param>
        /// <param name="lanResourceId"></param>
        /// <param name="lanDescriptionResourceId"></param>
        public DisciplineDescription
            (string disciplineId,
             string lanResourceId,
             string lanDescriptionResourceId)
        {
            // Values are stored as given; no null or empty check is made here.
            this._disciplineId = disciplineId;
            this._lanResourceId = lanResourceId;
            this._lanDescriptionResourceId = lanDescriptionResourceId;                        
        }

        #endregion
    }
}
