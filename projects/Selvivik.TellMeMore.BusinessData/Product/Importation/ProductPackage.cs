/*
 * Root object of a productPackage XML document: a contentVersion attribute plus wrapped lists of
 * product levels and disciplines. The file constructor deserializes a temporary ProductPackage and
 * copies its version and the references of both lists into this instance. Serialize writes the
 * current state back out. Loading and saving both wrap any failure in SelvivikException, with the
 * file name in the message.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Xml;

    using Selvivik.Types;
    using Selvivik.TellMeMore.BusinessData.Product.Importation;

    /// <summary>
    /// Contains a list of all disciplines with languages to
    /// generate associated to this product and content version
    /// </summary>
    [Serializable()]    
    [XmlRoot(ElementName="productPackage", IsNullable=false)]
    public class ProductPackage
    {
        /// <summary>
        /// Levels and disciplines stay null after the int constructor, so they must be assigned
        /// before their entries are read. IsNullable false makes XmlSerializer leave out a null
        /// list instead of writing an empty wrapper element.
        /// </summary>
        private ProductLevelCollection _levels;
        private DisciplineCollection _disciplines;
        /// <summary>
        /// Written as the contentVersion attribute, and zero when that attribute is missing on
        /// read.
        /// </summary>
        private int _contentVersion;

        /// <summary>
        /// List of product levels
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Design required for Serialization")]
        [XmlArray("productLevels", IsNullable = false)]
        [XmlArrayItem("productLevel", IsNullable = false)]
        public ProductLevelCollection ProductLevels
        {
            get { return this._levels; }
            set { this._levels = value; }
        }

        /// <summary>
        /// List of disciplines
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification="Necessary for Serialization")]
        [XmlArray("disciplines", IsNullable = false)]
        [XmlArrayItem("discipline", IsNullable = false)]        
        public DisciplineCollection Disciplines
        {
            get{ return this._disciplines;}
            set { this._disciplines = value;}
        }

        /// <summary>
        /// Content version
        /// </summary>
        [XmlAttribute(AttributeName = "contentVersion")]
        public int ContentVersion
        {
            get { return this._contentVersion; }
            set { this._contentVersion = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="contentVersion"></param>
        public ProductPackage(int contentVersion)
        {
            // Only the version is set; both lists are left null until a caller assigns them.
            this._contentVersion = contentVersion;
        }
        
        /// <summary>
        /// Default Empty constructor
        /// </summary>
        private ProductPackage()
        {            
        }
       
        /// <summary>
        /// Constructor that initialize all fields
        /// from the XML file passed as parameter.
        /// </summary>
        /// <param name="inputFile">Input file name</param>
        public ProductPackage(string inputFile)
        {
            FileStream fs = null;
            StreamReader sr = null;
            XmlSerializer xs = null;
            ProductPackage pp = null;            
            try
            {
                // When the file does not exist, nothing is thrown and all fields keep their
                // defaults: version zero and both lists null.
                if (File.Exists(inputFile))
                {
                    fs = new FileStream(inputFile, FileMode.Open, FileAccess.Read);
                    sr = new StreamReader(fs);
                    xs = new XmlSerializer(typeof(ProductPackage));
                    pp = (ProductPackage)xs.Deserialize(sr);
                    // Copies field by field because a constructor cannot swap itself for the
                    // deserialized object. The two lists are shared with the temporary instance,
                    // not duplicated.
                    this._contentVersion = pp.ContentVersion;
                    this.Disciplines = pp.Disciplines;
                    this.ProductLevels = pp.ProductLevels;

                }
            }
            catch (Exception ex)
            {
                // Wraps any open, read or parse error and keeps the original as the inner
                // exception.
                throw new SelvivikException(inputFile +
                   " was not found or cannot deserialize.", ex);
            }
            finally
            {
                xs = null;
                // Closing the reader also closes the underlying FileStream. The later Dispose on
                // the stream is a repeat call, which streams accept.
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                sr = null;
                if (fs != null)
                {
                    fs.Dispose();
                }
                fs = null;
            }
       }

        /// <summary>
        /// Serializes the class to a specified
        /// output file
        /// </summary>
        /// <param name="outputFile"></param>
        public void Serialize(string outputFile)
        {
            XmlSerializer xs = null;
            TextWriter tw = null;
            try
            {
                xs = new XmlSerializer(typeof(ProductPackage));
                // Creates the file or truncates an existing one before serializing, so a failure
                // part way can leave a partly written file.
                tw = new StreamWriter(outputFile);
                xs.Serialize(tw, this);
            }
            catch(Exception exc)
            {
                throw new SelvivikException("unable to serialize class to " + outputFile, exc);
            }
            finally
            {
                if (tw != null)
                {
                    // The writer is closed on success and on failure alike, which flushes any
                    // buffered text to the file.
                    tw.Close();
                    tw.Dispose();
                }
            }
            
        }
    }
}
