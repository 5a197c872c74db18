using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Practice;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Grammar links of the practice activities: the links of the source sentence and of the
    /// solution sentences, as for the text transformation.
    /// </summary>
    public abstract partial class BoActivityPractice<TActivityPractice, TSubActivityPractice>
    {
        /// <summary>
        /// Builds the origin for all grammar links of the activity; the grammar links of the
        /// activity's own list are moved into the dictionary.
        /// </summary>
        protected GrammarDictionary GetGrammarLinks()
        {
            GrammarDictionary grammarLinks = new GrammarDictionary();
            TSubActivityPractice subActivity = GetSubActivityData(0);
            grammarLinks.AddSentenceLinks(subActivity.SourceSentence, 0, GrammarSection.Nothing);
            foreach (Sentence sentence in subActivity.SolutionSentences)
            {
                grammarLinks.AddSentenceLinks(sentence, 0, GrammarSection.Nothing);
            }
            grammarLinks.AddV5LinksAndRemoveFromList(Activity.Links, GrammarSection.Nothing);

            return grammarLinks;
        }

        /// <summary>
        /// Tags the links of the sentences of the given sub activity.
        /// </summary>
        protected override void UpdateGrammarLinksOfSubActivityData(SubActivityWrittenExpression subActivityWrittenExpression)
        {
            GrammarDictionary grammarLinks = GetGrammarLinks();
            grammarLinks.FillPrimaryLinkList(Activity.Links, -1);

            SubActivityPractice subActivityPractice = (SubActivityPractice)subActivityWrittenExpression;
            grammarLinks.TagLinksOfSentence(Activity.Links, subActivityPractice.SourceSentence);
            foreach (Sentence sentence in subActivityPractice.SolutionSentences)
            {
                grammarLinks.TagLinksOfSentence(Activity.Links, sentence);
            }
        }
    }
}
