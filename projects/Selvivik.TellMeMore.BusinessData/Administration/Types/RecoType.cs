/*
 * Data contract enum; each member carries EnumMember without Value, so it serializes by name; None
 * is the default.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    #region RecoType

    [DataContract]
    public enum RecoType 
    {
        [EnumMember] None 
        , [EnumMember] ServerSide 
        , [EnumMember] ClientSide 
    }

    #endregion
}
