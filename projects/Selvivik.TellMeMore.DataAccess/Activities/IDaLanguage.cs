using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Activities
{
    /// <summary>
    /// Interface of DaLanguage: language lists keyed by language code.
    /// </summary>
    public interface IDaLanguage : IDaDataReader<Dictionary<string, Collection<string>>>, IDaTransaction
    {
    }
}
