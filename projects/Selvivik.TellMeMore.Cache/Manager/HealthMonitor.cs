/*
 * Serves the combined cache dump over WCF, creating one instance per call. It turns a
 * CacheException into a FaultException that carries a CacheServiceExceptionDetail, with the
 * exception message as the reason in the current culture.
 */
using System.ServiceModel;
using Selvivik.TellMeMore.Cache.Manager;
using Selvivik.TellMeMore.Cache.Exceptions;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.Cache.Provider;

namespace Selvivik.TellMeMore.Cache.Manager
{
	/// <summary>
	/// Health Monitor class
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, Namespace = "http://www.cachesystem.example/10/0/CacheSystem")]
    public sealed class HealthMonitor : IHealthMonitor
	{
        Collection<CacheDump> IHealthMonitor.GetMonitoringInformation()
		{
			try
			{
                // Global here is the class in the Manager namespace, which already wraps other
                // failures as CacheException.
                return Global.Dump();
			}
			catch (CacheException ex)
			{
				CacheServiceExceptionDetail serviceExceptionDetails = new CacheServiceExceptionDetail(ex);
				throw new FaultException<CacheServiceExceptionDetail>(serviceExceptionDetails, new FaultReason(new FaultReasonText(ex.Message, CultureInfo.CurrentCulture)));
			}
		}

	}
}
