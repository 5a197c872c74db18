/*
 * Data contract for an administrative group: a GroupOfPupils that adds personalization text and a
 * personalized logo id, both serialized as data members alongside the base id, active flag, name
 * and description. Values are stored as given; nothing here checks them.
 */
using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    [DataContract]
    public class AdministrativeGroup : GroupOfPupils
    {
        private string _personalization;
        private SelvivikId _personalizedLogoId;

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

        #region Contructor
        /// <summary>
        /// Only code inside this class can call this constructor, so other code must go through the
        /// six-argument one below.
        /// </summary>
        private AdministrativeGroup()
        {

        }

        public AdministrativeGroup(SelvivikId id, bool active, string name, string description, string personalization, SelvivikId personalizedLogoId)
            : base(id, active, name, description)
        {
            _personalization = personalization;
            _personalizedLogoId = personalizedLogoId;
        }
        #endregion
    }
}
