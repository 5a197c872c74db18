/*
 * Carries an activation key and a license number as a data contract, so DataContractSerializer
 * writes the two [DataMember] properties rather than the private fields behind them.
 */
namespace Selvivik.TellMeMore.BusinessData.Product
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ProductActivation
    {
        #region Fields

        /// <summary>
        /// Both values stay null until set, and the setters accept any string, including null or
        /// empty.
        /// </summary>
        private string _activationKey;
        private string _licenseNumber;

        /// <summary>
        /// Gets or sets the ActivationKey 
        /// <summary>
        [DataMember]
        public string ActivationKey
        {
            get { return _activationKey; }
            set { _activationKey = value; }
        }

        /// <summary>
        /// Gets or sets the LicenseNumber 
        /// <summary>
        [DataMember]
        public string LicenseNumber
        {
            get { return _licenseNumber; }
            set { _licenseNumber = value; }
        }
        
        #endregion
    }
}
