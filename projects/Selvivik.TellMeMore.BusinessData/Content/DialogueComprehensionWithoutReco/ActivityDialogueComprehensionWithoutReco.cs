using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehension;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;


namespace Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco
{
    /// <summary>
    /// Stores a <see cref="ActivityDialogueComprehensionWithoutReco"/> to be displayed
    /// </summary>
    [DataContract]
    public class ActivityDialogueComprehensionWithoutReco : ActivityDialogueComprehension
    {

    }
}
