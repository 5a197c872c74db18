/*
 * Root object of a productGeneration XML document holding one settings element. The file
 * constructor deserializes a second instance and copies its Settings reference into this one.
 * Serialize writes the whole object back to a file. Both paths wrap any failure in
 * SelvivikException, with the file name in the message and the original error kept as the inner
 * exception.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    using Selvivik.Types;

    /// <summary>
    /// Product Generation
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName="productGeneration",IsNullable=false)]
    public class ProductGeneration
    {
        #region private fields
        Settings _settings;        
        #endregion

        #region public properties

        /// <summary>
        /// Settings
        /// </summary>
         [XmlElement(ElementName="settings", IsNullable = true)]
        public Settings Settings
        {
            get
            {
                return this._settings;
            }
            set
            {
                this._settings = value;
            }
        }        
        #endregion

        #region constructors

        /// <summary>
        /// constructor
        /// </summary>
        public ProductGeneration()
        {
        }

        /// <summary>
        /// Constructor that initialise all fields
        /// from the input file passed as parameter
        /// </summary>
        /// <param name="inputFile"></param>
        public ProductGeneration(string inputFile)
        {
            FileStream fs = null;                
            StreamReader sr = null;
            XmlSerializer xs = null;
            ProductGeneration pg = null;
            try
            {
                // A missing file is not an error. The constructor returns with Settings still null
                // and throws nothing, so callers must check Settings themselves.
                if (File.Exists(inputFile))
                {
                    fs = new FileStream(inputFile, FileMode.Open, FileAccess.Read);
                    sr = new StreamReader(fs);
                    xs = new XmlSerializer(typeof(ProductGeneration));
                    pg = (ProductGeneration)xs.Deserialize(sr);
                    // A constructor cannot replace its own instance with the deserialized one, so
                    // only the Settings reference is taken from the temporary object. The result
                    // shares that same Settings object.
                    this.Settings = pg.Settings;

                }
            }
            catch (Exception ex)
            {
                // Catches failures from opening, reading and parsing alike, such as malformed XML
                // or a denied file, and keeps the original as the inner exception.
                throw new SelvivikException(inputFile +
                   " was not found or cannot deserialize.", ex);
            }
            finally
            {
                xs = null;
                // The reader is closed before the stream is disposed. Closing a StreamReader also
                // closes the FileStream beneath it, and Dispose may be called again on a stream
                // that is already closed.
                if(sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                sr = null;
                if( fs != null)
                {
                    fs.Dispose();
                }
                fs = null;
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Serializes the class to a specified
        /// output file
        /// </summary>
        /// <param name="outputFile"></param>
        public void Serialize( string outputFile)
        {
            XmlSerializer xs = null;
            TextWriter tw = null;
            try
            {
                xs = new XmlSerializer(typeof(ProductGeneration));
                // StreamWriter creates the file or truncates an existing one, then writes UTF-8
                // text. A failure during Serialize can therefore leave the file partly written.
                tw = new StreamWriter(outputFile);
                xs.Serialize(tw, this);
            }
            catch (Exception exc)
            {
                throw new SelvivikException("unable to serialize class to " + outputFile, exc);
            }
            finally
            {
                if (tw != null)
                {
                    // Runs on success and on failure. Closing the writer flushes buffered text to
                    // the file and releases it.
                    tw.Close();
                    tw.Dispose();
                }
            }

        }
        #endregion
    }
}
