using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;


namespace Selvivik.TellMeMore.BusinessData.Content.DialogueExpression
{
    /// <summary>
    /// <para>Dialogue activity</para>
    /// </summary>
    [DataContract]
    public class ActivityDialogueExpression : ActivityDialogue
    {

    }
}
