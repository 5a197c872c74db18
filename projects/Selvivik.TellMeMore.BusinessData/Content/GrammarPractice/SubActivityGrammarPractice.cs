/*
 * Declares no members of its own, so it is a SubActivityPractice, source sentence included, under
 * a separate data contract type.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.GrammarPractice
{
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.Practice;
    using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
    using System.Runtime.Serialization;

    [DataContract]
    public class SubActivityGrammarPractice : SubActivityPractice
    {
    }
}
