/*
 * Stores content and printing parameters keyed by tutor.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
 
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaContentAndPrintingParameters : IDaDataAccess<ContentAndPrintingParameters>,
        IDaDataReader<ContentAndPrintingParameters>, IDaTransaction
    {
        /// <summary>
        /// Keyed by a tutor id, unlike the client-keyed parameter stores.
        /// </summary>
        void Add(ContentAndPrintingParameters contentAndPrintingParameters, SelvivikId tutorId);
    }
}
