using System.Collections.Generic;

namespace Selvivik.TellMeMore.Cache
{
    /// <summary>
    /// Implementation of the Languages Collection
    /// </summary>
    public class LanguagesCollection : System.Collections.ObjectModel.Collection<Dictionary<string, string>>
    {
    }
}
