/*
 * Marks a dubbing sub-activity; it adds no members to SubActivityRolePlaying.
 */
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing
{
    [DataContract]
    public class SubActivityRolePlayingDubbing : SubActivityRolePlaying
    {
    }
}
