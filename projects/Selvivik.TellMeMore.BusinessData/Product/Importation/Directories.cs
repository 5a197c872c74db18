namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    ///  product generation directories
    /// </summary>
    [Serializable()]

    public class Directories
    {
        #region private fields
        string _documentationDirectory;
        string _masterDirectory;
        string _outputDirectory;
        string _contentDirectory;
        #endregion

        #region public properties

        /// <summary>
        /// Documenation Directory
        /// </summary>
        [XmlElement(ElementName = "documentationDirectory", IsNullable = false)]
        public string DocumentationDirectory
        {
            get
            {
                // A directory never set stays null, and serializing leaves it out.
                if( this._documentationDirectory != null && !this._documentationDirectory.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    // The getter appends the separator to the field, so "C:\out" becomes "C:\out\"
                    // and stays that way. Reading the value changes the stored state.
                    this._documentationDirectory += @"\";
                }
                return this._documentationDirectory;
            }
            set
            {
                this._documentationDirectory = value;
            }
        }
    
        /// <summary>
        /// Master Directory
        /// </summary>
        [XmlElement(ElementName = "masterDirectory", IsNullable = false)]
        public string MasterDirectory
        {
            get
            {
                // Same rule: a trailing backslash is added on first read, and null stays null.
                if( this._masterDirectory != null && !this._masterDirectory.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    this._masterDirectory += @"\";
                }
                return this._masterDirectory;
            }
            set
            {
                this._masterDirectory = value;
            }
        }

        /// <summary>
        /// Output Directory
        /// </summary>
        [XmlElement(ElementName = "outputDirectory", IsNullable = false)]
        public string OutputDirectory
        {
            get
            {
                // Same rule for the output directory; serialization writes the value with the
                // separator added.
                if(this._outputDirectory != null && !this._outputDirectory.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    this._outputDirectory += @"\";
                }
                return this._outputDirectory;
            }
            set
            {
                this._outputDirectory = value;
            }
        }
        
        /// <summary>
        /// Content directory
        /// </summary>
        [XmlElement(ElementName = "contentDirectory", IsNullable = false)]
        public string ContentDirectory
        {
            get
            {
                // Same rule for the content directory; the comparison is by ordinal, so only "\"
                // counts and "/" does not.
                if (this._contentDirectory != null && !this._contentDirectory.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    this._contentDirectory += @"\";
                }
                return this._contentDirectory;
            }
            set
            {
                this._contentDirectory = value;
            }
        }
        #endregion

        #region constructors
       
        /// <summary>
        /// Base Constructor
        /// </summary>
        public Directories()
        {
        }
       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documentationDirectory">Name of the documentation directory</param>
        /// <param name="masterDirectory">Name of the master Directory</param>
        /// <param name="outputDirectory">Name of output directory</param>
        /// <param name="contentDirectory">Name of the content directory</param>
        public Directories(string documentationDirectory,
            string masterDirectory,
            string outputDirectory,
            string contentDirectory)
        {
            // Values are stored as given; separators are added only when read.
            this._documentationDirectory = documentationDirectory;
            this._masterDirectory = masterDirectory;
            this._outputDirectory = outputDirectory;
            this._contentDirectory = contentDirectory;
        }
       
        #endregion

    }
}
