using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.OffersServicesAndLicenses
{
    /// <summary>
    /// Represents a service provider.
    /// </summary>
    public class ServiceProvider : BusinessDataWithId
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceProvider"/> class.
        /// </summary>
        /// <param name="personalizedServiceId">The service provider id.</param>
        public ServiceProvider(SelvivikId personalizedServiceId) : base(personalizedServiceId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceProvider"/> class.
        /// </summary>
        private ServiceProvider() : base(SelvivikId.Empty)
        {

        }
        #endregion
    }
}
