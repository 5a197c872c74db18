using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehension;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;


namespace Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco
{
    /// <summary>
    /// Stores a <see cref="ActivityDialogueComprehensionWithReco"/> to be displayed
    /// </summary>
    [DataContract]
    public class ActivityDialogueComprehensionWithReco : ActivityDialogueComprehension
    {

    }
}
