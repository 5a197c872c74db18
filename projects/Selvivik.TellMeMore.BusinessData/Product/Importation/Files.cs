/*
 * Carries four file names or paths for the generation settings, which XmlSerializer reads and
 * writes as child elements. Values are stored and returned exactly as given, with no trimming,
 * checks or path joining. Three elements are declared non-nullable and the database file is
 * nullable. A null value therefore drops the first three elements from the output, while a null
 * database file is still written, as an element marked nil.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Xml.Serialization;
    /// <summary>
    /// Contains all the file names of the generation settings.
    /// </summary>
    [Serializable]  
    public class Files
    {
        #region private fields
        /// <summary>
        /// These fields default to null. With IsNullable false on their elements, XmlSerializer
        /// leaves out any element whose value is null instead of writing an empty one.
        /// </summary>
        string _winFormLocalizationReferential;
        string _freeModeProductSettings;
        string _lanIds;
        /// <summary>
        /// Left null by the empty and three-argument constructors. Its element is nullable, so a
        /// null value is written as a databaseFile element carrying xsi:nil="true" rather than
        /// being dropped.
        /// </summary>
        string _databaseFile;
        #endregion

        #region public properties

        /// <summary>
        /// Winform Localization Referential file name or path
        /// </summary>
        [XmlElement(ElementName = "winFormLocalizationReferential", IsNullable = false)]
        public string WinFormLocalizationReferential
        {
            get
            {
                return this._winFormLocalizationReferential;
            }
            set
            {
                this._winFormLocalizationReferential = value;
            }
        }
        
        /// <summary>
        ///  FreeModeProductSettings file name
        /// </summary>
         [XmlElement(ElementName = "freeModeProductSettings", IsNullable = false)]  
        public string FreeModeProductSettings
        {
            get
            {
                return this._freeModeProductSettings;
            }
            set
            {
                this._freeModeProductSettings = value;
            }
        }

        /// <summary>
        ///  LanIds file name (was lanIds.xml)
        /// </summary>
        [XmlElement(ElementName = "lanIds", IsNullable = false)]
        public string LanIds
        {
            get
            {
                return this._lanIds;
            }
            set
            {
                this._lanIds = value;
            }
        }
        /// <summary>
        /// Database Package file
        /// </summary>
        [XmlElement(ElementName = "databaseFile", IsNullable = true)]
        public string DatabaseFile
        {
            // Reading a nil databaseFile element back sets this to null, the same state as an
            // object built without a database file.
            get { return this._databaseFile; }
            set { this._databaseFile = value; }
        }
        
        #endregion

        #region constructors
       
        /// <summary>
        /// Base constructor
        /// </summary>
        public Files()
        {
        }

        #region Target Base constructors

        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="winFormLocalizationReferential"></param>
        /// <param name="freeModeProductSettings"></param>
        /// <param name="lanIds"></param>
        public Files(string winFormLocalizationReferential ,
            string freeModeProductSettings, 
            string lanIds)
        {
            // Sets the three core names and leaves the database file null, so it serializes as a
            // nil databaseFile element. No argument is checked, so nulls pass straight through.
            this._winFormLocalizationReferential = winFormLocalizationReferential;
            this._freeModeProductSettings = freeModeProductSettings;
            this._lanIds = lanIds;            
        }
      
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="winFormLocalizationReferential"></param>
        /// <param name="freeModeProductSettings"></param>
        /// <param name="lanIds"></param>
        /// <param name="databaseFile"></param>
        public Files(string winFormLocalizationReferential,
            string freeModeProductSettings,
            string lanIds,
            string databaseFile)
        {
            // Same as the three-argument form, plus the database package file. Passing null here
            // gives the same result as the shorter constructor.
            this._winFormLocalizationReferential = winFormLocalizationReferential;
            this._freeModeProductSettings = freeModeProductSettings;
            this._lanIds = lanIds;
            this._databaseFile = databaseFile;
        }
      
        #endregion

        #endregion
    }
}
