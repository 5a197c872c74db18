using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    /// <summary>
    /// Interface for Maps near content access
    /// </summary>
    public interface IMaps : IActivityReader, ISubActivityReaderById
    {
        /// <summary>
        /// Gets a list of activity maps (title).
        /// </summary>
        /// <returns>list of activity maps</returns>
        Collection<ActivityMapTitle> GetListOfMaps();
    }
}
