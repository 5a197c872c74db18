using System.ServiceModel;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Defines the object used for disseminarion of associated data.
    /// </summary>
    [DataContract]
    public class ContentAndPrintingParameters
    {
        #region Variables
        /// <summary>
        /// The single feature flag for content design and printing. It is enabled by the
        /// constructor.
        /// </summary>
        private bool _enableContentDesignAndPrinting;
        #endregion

        #region Properties
        [DataMember]
        public bool EnableContentDesignAndPrinting
        {
            get { return _enableContentDesignAndPrinting; }
            set { _enableContentDesignAndPrinting = value; }
        }
        #endregion
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentAndPrintingParameters"/> class.
        /// </summary>
        public ContentAndPrintingParameters()
        {

            // True by default. Clients that omit the member on deserialization still get false,
            // because DataContractSerializer does not run this constructor.
            _enableContentDesignAndPrinting = true;
        }
        #endregion
    }
}
