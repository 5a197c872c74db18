/*
 * Outcomes of a learner's free-dialogue answer; every member carries EnumMember, so a data
 * contract serializer sends each by name, and none has an explicit value.
 */
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    [DataContract]
    public enum FreeDialogueAnswerStatus
    {
        [EnumMember]
        ContinueToNextSubActivityItem,
        [EnumMember]
        ObjectiveReached,
        [EnumMember]
        AbortObjective,
        [EnumMember]
        Correct,
        [EnumMember]
        NotMoreLikeThat,
        [EnumMember]
        Ok,
        [EnumMember]
        OkNotSoMuch,
        [EnumMember]
        Bad,
        [EnumMember]
        Good,
    }
}
