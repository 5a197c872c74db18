using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport
{
    /// <summary>
    /// TMM SubActivityRolePlayingVideoSupport
    /// SubActivity type RolePlayingVideoSupport for exercises
    /// </summary>
    [DataContract]
    public class SubActivityRolePlayingVideoSupport : SubActivityRolePlaying
    {
    }
}
