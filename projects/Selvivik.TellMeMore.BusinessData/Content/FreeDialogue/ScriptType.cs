/*
 * Tells whether a dialogue script line is the computer's or the user's.
 */
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    [DataContract]
    public enum ScriptType
    {
        [EnumMember]
        Computer,
        [EnumMember]
        User
    }
}
