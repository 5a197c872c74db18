using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface of DaActor: the actor types of p_actors.
    /// </summary>
    public interface IDaActor : IDaDataReader<Actor>, IDaTransaction
    {
    }
}
