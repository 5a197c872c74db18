using System.Collections.ObjectModel;
using System.ServiceModel;
using Selvivik.TellMeMore.Cache.Exceptions;

namespace Selvivik.TellMeMore.Cache.Manager
{
    /// <summary>
    /// Specifies the contract of the service implementing the the cache manager monitoring
    /// </summary>
    [ServiceContract(Namespace = "http://www.tellMeMore.com/10/0/CacheSystem")]
    public interface IHealthMonitor
    {
        /// <summary>
        /// Dumps (dumps in a Collection the data cache information stored by the cache manager if any)
        /// </summary>
        /// <returns>a collection of cache dumps, for localized strings,activity parameters, activities,product, and all the content, </returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> GetMonitoringInformation();
    }
}
