using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpression;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithoutReco
{
    /// <summary>
    /// Stores a <see cref="SubActivityDialogueExpressionWithoutReco"/> to be displayed
    /// </summary>
    [DataContract]
    public class SubActivityDialogueExpressionWithoutReco : SubActivityDialogueExpression
    {

    }
}
