using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specify the contract for the activity parameters cache
    /// </summary>
    public interface IActivityParametersCache
    {
            /// <summary>
            /// Adds the activity parameters to the activity parameters cache
            /// </summary>
            /// <param name="workingSessionId">Identifier the user session the pattern applies for.</param>
            /// <param name="parameters">Parameters to add to the activity parameters cache.</param>
            /// <returns>true if the operation succeeded, false otherwise, never returns null.</returns>
            bool AddActivityParameters(string workingSessionId, Types.ActivityParameters parameters);




            /// <summary>
            /// Gets the activity parameters corresponding to the specified identifier from the cache if they are cached
            /// </summary>
            /// <param name="workingSessionId">Identifier the user session the pattern applies for.</param>
            /// <returns>The activity parameters if found in the cache, null otherwise</returns>
            Types.ActivityParameters GetActivityParameters(string workingSessionId);




            /// <summary>
            /// Keep Alive the life of a session parameters
            /// </summary>
            /// <param name="workingSessionId">Identifier the user session the pattern applies for.</param>
            void KeepActivityParametersAlive(string workingSessionId);




            /// <summary>
            /// Resets the cache corresponding to activity parameters
            /// </summary>
            void ResetActivityParametersCache();


            /// <summary>
            /// Dumps (dumps in a Collection the activity parameters data stored in the current cache supposed to be symbolic of its state)
            /// </summary>
            /// <returns>A collection of dumps, null otherwise</returns>
            Collection<CacheDump> DumpActivityParameters();
    }
}
