using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specify the contract for the content cache
    /// </summary>
    public interface IContentCache
    {
        /// <summary>
        /// Dumps (dumps in a Collection the content data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>a collection of cache dumps, for grammar activities,grammar points/sub points/parts,grammar rules/subrules, grammar texts, if no cache dump is available returns an empty collection</returns>
        Collection<CacheDump> DumpContent();

    }
}
