using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface of DaTimeZones: the time zones of p_time_zones.
    /// </summary>
    public interface IDaTimeZones : IDaDataReader<TimeZoneData>, IDaTransaction
    {
    }
}
