using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface of DaInstantMessagingApplications: the applications of p_instant_messaging_applications.
    /// </summary>
    public interface IDaInstantMessagingApplications : IDaDataReader<InstantMessagingApplication>, IDaTransaction
    {
    }
}
