namespace Selvivik.TellMeMore.BusinessData.Product
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the URL of product documentation
    /// <summary>
    [DataContract]
    public class ProductDocumentation
    {
        #region Fields

        /// <summary>
        /// This stays null until it is assigned, so callers need to check it before indexing. Each
        /// documentation type maps to at most one URL string, which is not checked as a URI.
        /// </summary>
        private Dictionary<DocumentationType, string> _Url;

        /// <summary>
        /// Gets or sets the DocumentationUrl
        /// <summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Dictionary<DocumentationType, string> Url
        {
            get { return _Url; }
            set { this._Url = value; }
        }

        #endregion
    }
}
