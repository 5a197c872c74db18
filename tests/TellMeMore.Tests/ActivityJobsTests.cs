using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Types;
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
            // The Bo of the kind registers the behaviours it expects in its static constructor.
            Type bo = typeof(BoActivity<,>).MakeGenericType(bpActivity.GetGenericArguments());
            RuntimeHelpers.RunClassConstructor(bo.Assembly.GetTypes().Single(t => !t.IsAbstract && bo.IsAssignableFrom(t)).TypeHandle);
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
        [InlineData(ActivityType.GrammarExplanation, "ActivityGrammarExplanation 1")]
        [InlineData(ActivityType.ConjugatedVerbs, "ActivityConjugatedVerbs 0")]
        public void TheBpOfAnActivityReadsItFromTheContent(ActivityType kind, string expected)
        {
            _site.Domain.SetData("kind", kind);
            Assert.Equal(expected, _site.RunAsPupil<string>(ReadThroughBp));
        }
    }
}
