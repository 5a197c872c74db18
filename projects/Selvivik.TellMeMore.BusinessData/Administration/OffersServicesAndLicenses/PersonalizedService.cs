using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.OffersServicesAndLicenses
{
    /// <summary>
    /// Represents a personalized service.
    /// </summary>
    public class PersonalizedService : BusinessDataWithId
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonalizedService"/> class.
        /// </summary>
        /// <param name="personalizedServiceId">The personalized service id.</param>
        public PersonalizedService(SelvivikId personalizedServiceId) : base(personalizedServiceId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonalizedService"/> class.
        /// </summary>
        private PersonalizedService() : base(SelvivikId.Empty)
        {

        }
        #endregion
    }
}
