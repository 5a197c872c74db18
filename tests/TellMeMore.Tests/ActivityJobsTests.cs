using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Types;
using TellMeMore.Tests.DataAccess;
using TellMeMore.Tests.SampleLearning;
using Xunit;
using Generator = SampleProduct.Program;

namespace TellMeMore.Tests.ActivityJobs
{
    /// <summary>
    /// The activity jobs (plan §E) below the licence gate: without an activated level a pupil starts no guided
    /// activity, and the free, link and library modes take their behaviours from BoMode's table (see the report),
    /// so the test enters where every mode meets, the Bp's own BoActivity (BpActivity.CreateBoActivity), with the
    /// behaviours the Bo asks for, and reads the activity of the sample content as GetActivityData hands it on.
    /// </summary>
    public class ActivityJobsTests : IClassFixture<SampleSite>
    {
        private readonly SampleSite _site;

        public ActivityJobsTests(SampleSite site)
        {
            _site = site;
        }

        /// <summary>
        /// A Bo and its bases register the behaviours and answer types they expect in their static constructors, as the
        /// first instance would run them; returns its BoActivity base, which holds them.
        /// </summary>
        private static Type BoActivityOf(Type bo)
        {
            for (; !bo.IsGenericType || bo.GetGenericTypeDefinition() != typeof(BoActivity<,>); bo = bo.BaseType)
            {
                RuntimeHelpers.RunClassConstructor(bo.TypeHandle);
            }
            return bo;
        }

        private static void ReadThroughBp()
        {
            ActivityType kind = (ActivityType)AppDomain.CurrentDomain.GetData("kind");
            // The readers build backslash paths under ContentPath; without MONO_IOMAP each file is found under that name.
            string content = ConfigurationManager.AppSettings["ContentPath"].TrimEnd('/');
            foreach (string file in Directory.GetFiles(content, "*", SearchOption.AllDirectories).Where(f => f.IndexOf('\\') < 0))
            {
                string copy = content + "/\\" + file.Substring(content.Length + 1).Replace('/', '\\');
                if (!File.Exists(copy))
                {
                    File.Copy(file, copy);
                }
            }
            Type bp = typeof(BpActivityBase).Assembly.GetType("Selvivik.TellMeMore.BusinessProcesses.Activities.Bp" + kind);
            object instance = bp.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
            Type bpActivity = bp;
            while (!bpActivity.IsGenericType || bpActivity.GetGenericTypeDefinition() != typeof(BpActivity<,>))
            {
                bpActivity = bpActivity.BaseType;
            }
            Type bo = typeof(BoActivity<,>).MakeGenericType(bpActivity.GetGenericArguments());
            BoActivityOf(bo.Assembly.GetTypes().Single(t => !t.IsAbstract && bo.IsAssignableFrom(t)));
            PresentationActivityBehaviorDictionary presentation = new PresentationActivityBehaviorDictionary();
            foreach (PresentationActivityBehaviorType behaviour in (IEnumerable)bo.GetProperty("ExpectedPresentationBehaviors").GetValue(null, null))
            {
                presentation.Add(behaviour, 0);
            }
            BusinessActivityBehaviorDictionary business = new BusinessActivityBehaviorDictionary();
            foreach (BusinessActivityBehaviorType behaviour in (IEnumerable)bo.GetProperty("ExpectedBusinessBehaviors").GetValue(null, null))
            {
                business.Add(behaviour, 0);
            }
            object boActivity = bpActivity.GetMethod("CreateBoActivity", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(instance,
                new object[] { new SelvivikId(Generator.ActivityId(kind)), null, presentation, business, "fr-FR" });
            object read = bo.GetMethod("GetActivityPresentation").Invoke(boActivity, null);
            Activity activity = (Activity)read.GetType().GetProperty("Activity").GetValue(read, null);
            DataAccessDomain.Result(activity.GetType().Name + " " + activity.NumberOfSubActivities);
        }

        /// <summary>
        /// Jobs 36, 49, 58, 59, 63, 64: the Bp builds its Bo, whose activity type takes it (ActivityReaderFactory) to the
        /// content reader of that kind.
        /// </summary>
        [Theory]
        [InlineData(ActivityType.DialogueExpressionWithoutReco, "ActivityDialogueExpressionWithoutReco 2")]
        [InlineData(ActivityType.CrosswordsTranslation, "ActivityCrosswordsTranslation 2")]
        [InlineData(ActivityType.Riddle, "ActivityRiddle 1")]
        [InlineData(ActivityType.Patchwork, "ActivityPatchwork 1")]
        [InlineData(ActivityType.GrammarExplanation, "ActivityGrammarExplanation 2")]
        [InlineData(ActivityType.ConjugatedVerbs, "ActivityConjugatedVerbs 0")]
        public void TheBpOfAnActivityReadsItFromTheContent(ActivityType kind, string expected)
        {
            _site.Domain.SetData("kind", kind);
            Assert.Equal(expected, _site.RunAsPupil<string>(ReadThroughBp));
        }

        /// <summary>
        /// The answer a sub-activity processor of the site builds from the page's input (its GetUserAnswer) is checked by
        /// the Bo against the answer types it registered (BoActivity.CheckUserAnswer, on CorrectSubActivity and GetSolution):
        /// both sides must name the same AnswerType or every answer of the activity is refused.
        /// </summary>
        [Theory]
        [InlineData(typeof(WordOrderWithoutRecoSubActivityProcessor), typeof(BoActivityWordOrderWithoutReco), "2,0,1")]
        [InlineData(typeof(PatchworkSubActivityProcessor), typeof(BoActivityPatchwork), "1,0")]
        [InlineData(typeof(DialogueExpressionWithoutRecoSubActivityProcessor), typeof(BoActivityDialogueExpressionWithoutReco), "0")]
        [InlineData(typeof(DialogueComprehensionWithoutRecoSubActivityProcessor), typeof(BoActivityDialogueComprehensionWithoutReco), "1")]
        [InlineData(typeof(MixedWordsTextSubActivityProcessor), typeof(BoActivityMixedWordsText), "1,0")]
        [InlineData(typeof(TextTransformationSubActivityProcessor), typeof(BoActivityTextTransformation), "Some text")]
        [InlineData(typeof(MediaWordAssociationWithoutRecoSubActivityProcessor), typeof(BoActivityMediumWordAssociationWithoutReco), "1")]
        [InlineData(typeof(WordOrderWithRecoSubActivityProcessor), typeof(BoActivityWordOrderWithReco), "0|80")]
        [InlineData(typeof(MediaWordAssociationWithRecoSubActivityProcessor), typeof(BoActivityMediumWordAssociationWithReco), "1,80,3,01000001001600000001")]
        [InlineData(typeof(RolePlayingDubbingSubActivityProcessor), typeof(BoActivityRolePlayingDubbing), "80|3|01000001003500000001")]
        [InlineData(typeof(PronunciationSentenceSubActivityProcessor), typeof(BoActivityPronunciationSentence), "80|3|01000001000700000001")]
        public void TheBoAcceptsTheAnswerTheSiteBuilds(Type processor, Type bo, string input)
        {
            // The page's input, one value per parameter of GetUserAnswer ('|'), a list as the page sends it (',').
            MethodInfo build = processor.GetMethod("GetUserAnswer", BindingFlags.NonPublic | BindingFlags.Instance);
            object[] values = build.GetParameters().Zip(input.Split('|'), (parameter, value) =>
                parameter.ParameterType == typeof(string[]) ? value.Split(',')
                : parameter.ParameterType == typeof(Collection<int>) ? new Collection<int>(value.Split(',').Select(int.Parse).ToList())
                : Convert.ChangeType(value, parameter.ParameterType)).ToArray();
            UserAnswer answer = (UserAnswer)build.Invoke(FormatterServices.GetUninitializedObject(processor), values);
            // Throws InvalidUserAnswerException (through the invocation) when the types differ.
            BoActivityOf(bo).GetMethod("CheckUserAnswer", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { answer });
        }
    }
}
