/*
 * Data contract enum of six service kinds; each member carries EnumMember without Value, so they
 * serialize by name, and PupilPlanning (0) is the default.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.Types
{
    [DataContract]
    public enum ServiceType
    {
        [EnumMember]
        PupilPlanning,

        [EnumMember]
        TellMeMoreMethod,

        [EnumMember]
        PositioningTest,

        [EnumMember]
        ProgressionTest,

        [EnumMember]
        CertificationTest,

        [EnumMember]
        Messaging
    }
}
