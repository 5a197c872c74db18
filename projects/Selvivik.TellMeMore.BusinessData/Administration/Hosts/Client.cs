/*
 * Data contract for a client: a GroupOfPupils that adds free-text client information,
 * personalization text, a personalized logo id and the id of a default administrative group. The
 * base class holds the id, active flag, name and description, and the public constructor passes
 * the first four arguments straight to it. Each added value is stored as given, with no check, and
 * every added property is a data member that serializes with the base members.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    [DataContract]
    [AspNetCompatibilityRequirementsAttribute(RequirementsMode =
        AspNetCompatibilityRequirementsMode.Allowed)]
    public class Client : GroupOfPupils
    {
        #region Member data
        private string _additionalClientInformation;
        private string _personalization;
        private SelvivikId _personalizedLogoId;
        private SelvivikId _defaultAdministrativeGroupId;

        [DataMember]
        public string AdditionalClientInformation
        {
            get { return _additionalClientInformation; }
            set { _additionalClientInformation = value; }
        }

        [DataMember]
        public string Personalization
        {
            get { return _personalization; }
            set { _personalization = value; }
        }
        [DataMember]
        public SelvivikId PersonalizedLogoId
        {
            get { return _personalizedLogoId; }
            set { _personalizedLogoId = value; }
        }

        [DataMember]
        public SelvivikId DefaultAdministrativeGroupId
        {
            get { return _defaultAdministrativeGroupId; }
            set { _defaultAdministrativeGroupId = value; }
        }

        #endregion

        #region Contructor
        /// <summary>
        /// Protected rather than private, so derived types may call it; it leaves all four added
        /// fields at null or their type default.
        /// </summary>
        protected Client()
        {

        }

        /// <summary>
        /// Arguments run id, active, name, description, then the four client values in field order;
        /// the three strings and two ids are positional, so swapping two of the same type compiles
        /// and stores them in the wrong field.
        /// </summary>
        public Client(SelvivikId id, bool active, string name, string description,
            string additionalClientInformation, string personalization,
            SelvivikId personalizedLogoId, SelvivikId defaultAdministrativeGroupId)
            : base(id, active, name, description)
        {
            _additionalClientInformation = additionalClientInformation;
            _personalization = personalization;
            _personalizedLogoId = personalizedLogoId;
            _defaultAdministrativeGroupId = defaultAdministrativeGroupId;
        }
        #endregion
    }
}
