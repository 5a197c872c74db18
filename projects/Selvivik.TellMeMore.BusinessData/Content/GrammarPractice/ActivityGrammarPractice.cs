/*
 * Grammar-practice activity that adds nothing to ActivityPractice, so it carries that class's
 * sample sub-activity and the members of the written-expression base.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.GrammarPractice
{
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.Practice;
    using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
    using System.Runtime.Serialization;

    [DataContract]
    public class ActivityGrammarPractice : ActivityPractice
    {
    }
}
