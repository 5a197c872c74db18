/*
 * Checks how the learning pages pick a user control path for an activity type, with the dashboard
 * as the path of a type without a control such as Undefined. It also checks that the conjugated
 * verb control receives sub-activity data for controls of another type without throwing.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Xunit;

namespace TellMeMore.Tests.WebLearning
{
    /// <summary>
    /// The start of every activity: ControlVirtualPath picks the user control of an activity type.
    /// </summary>
    public class ActivityControlPathTests
    {
        // The activity types of the content (values 1..50 of the first ActivityType, 8, 39 and 40 unused).
        public static TheoryData<int> ContentActivityTypes()
        {
            var data = new TheoryData<int>();
            // Values 1 to 50 without 8, 39 and 40 give 47 theory cases.
            foreach (int value in Enumerable.Range(1, 50).Except(new[] { 8, 39, 40 }))
            {
                data.Add(value);
            }
            return data;
        }

        [Theory]
        [MemberData(nameof(ContentActivityTypes))]
        public void EveryContentActivityTypeOpensAnExerciseControl(int activityType)
        {
            string path = ControlVirtualPath.GetActivityVirtualPath((ActivityType)activityType, new StartGuidedActivityParameter());

            // Getting the dashboard means that the type fell through to the default.
            Assert.NotEqual(ControlVirtualPath.LearningPathDashboard, path);
        }

        [Theory]
        [InlineData(ActivityType.CrosswordsTranslation, ControlVirtualPath.CrosswordsWithTranslation)]
        [InlineData(ActivityType.PronunciationWord, ControlVirtualPath.WordPronunciation)]
        [InlineData(ActivityType.MediumWordAssociationWithoutReco, ControlVirtualPath.MediaWordAssociationWithoutReco)]
        [InlineData(ActivityType.Undefined, ControlVirtualPath.LearningPathDashboard)]
        public void ActivityTypeOpensItsControl(ActivityType activityType, string expectedPath)
        {
            Assert.Equal(expectedPath, ControlVirtualPath.GetActivityVirtualPath(activityType, new StartGuidedActivityParameter()));
        }

        [Fact]
        public void GrammarExplanationInFreeModeOpensTheFreeModeControl()
        {
            // The same activity type opens a different control depending on whether the parameter
            // is free or guided.
            Assert.Equal(ControlVirtualPath.FreeModeGrammarExplanation,
                ControlVirtualPath.GetActivityVirtualPath(ActivityType.GrammarExplanation, new StartFreeActivityParameter()));
            Assert.Equal(ControlVirtualPath.GrammarExplanation,
                ControlVirtualPath.GetActivityVirtualPath(ActivityType.GrammarExplanation, new StartGuidedActivityParameter()));
        }
    }

    public class ConjugatedVerbActivityControlTests
    {
        [Fact]
        public void SubActivityControlOfAnotherTypeIsLeftUnloaded()
        {
            ConjugatedVerbActivityControl activity = new ConjugatedVerbActivityControl();

            // Record.Exception returns null when nothing is thrown. The control passes a Literal,
            // which is not a conjugated verb control, together with an empty data collection.
            Assert.Null(Record.Exception(() => activity.OnSubActivityDataLoaded(activity, new SubActivityDataLoadedEventArgs<SubActivityConjugatedVerb>(
                new Collection<Control> { new Literal() }, new Collection<SubActivityConjugatedVerb>()))));
        }
    }
}
