using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpression;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco
{
    /// <summary>
    /// Stores a <see cref="SubActivityDialogueExpressionWithReco"/> to be displayed
    /// </summary>
    [DataContract]
    public class SubActivityDialogueExpressionWithReco : SubActivityDialogueExpression
    {

    }
}
