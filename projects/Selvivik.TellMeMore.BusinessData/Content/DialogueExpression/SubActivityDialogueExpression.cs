using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.DialogueExpression
{
    /// <summary>
    /// Stores a <see cref="SubActivityDialogueExpression"/> to be displayed
    /// </summary>
    [DataContract]
    public class SubActivityDialogueExpression : SubActivityDialogue
    {

    }
}
