using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.Types;
using Xunit;
using Activity = Selvivik.TellMeMore.BusinessData.Content.Global.Activity;
using ActivityType = Selvivik.TellMeMore.Types.ActivityType;

namespace TellMeMore.Tests.ContentAccess
{
    /// <summary>
    /// The readers take activity bodies from ContentPath through the activities cache, both read
    /// from the configuration, so each test runs in an AppDomain whose configuration file sets them.
    /// The path is built with backslashes: under Mono they are plain file-name characters, so the
    /// .ai file is written under the very name the reader builds.
    /// </summary>
    internal static class ContentDomain
    {
        public static T Run<T>(string contentDir, CrossAppDomainDelegate job)
        {
            const string settingsType = "Selvivik.TellMeMore.Cache.CacheSettingsSection, Selvivik.TellMeMore.Cache";
            const string providersType = "Selvivik.TellMeMore.Cache.Provider.Configuration.ProviderSection, Selvivik.TellMeMore.Cache";
            string config = Path.Combine(Path.GetTempPath(), "content-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config,
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"activitiesCache\" type=\"" + settingsType + "\"/>" +
                "<section name=\"CacheProviderBase\" type=\"" + providersType + "\"/>" +
                "</configSections>" +
                "<appSettings><add key=\"ApplicationExecution\" value=\"ReadOnlySolution\"/>" +
                "<add key=\"ContentPath\" value=\"" + contentDir + "/\"/></appSettings>" +
                "<activitiesCache cacheName=\"activitiesCache\" cacheLocation=\"Local\" lifecycleMode=\"NoExpiration\" expirationTime=\"30\" checkCleanUpInterval=\"20\"/>" +
                "<CacheProviderBase><providers defaultProvider=\"local\">" +
                "<add name=\"local\" type=\"Selvivik.TellMeMore.Cache.Access.Local, Selvivik.TellMeMore.Cache\"/></providers></CacheProviderBase>" +
                "</configuration>");
            AppDomain domain = AppDomain.CreateDomain("content", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                domain.SetData("dir", contentDir);
                domain.DoCallBack(job);
                return (T)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        /// <summary>
        /// Writes the body of a French (discipline 02) activity where ActivityAccess looks for it
        /// and returns its 20-character id.
        /// </summary>
        public static SelvivikId Write(AIBase body, string right)
        {
            string id = "02123456" + right + "00000001";
            string path = (string)AppDomain.CurrentDomain.GetData("dir") + "/D02\\C123456\\R" + right + "\\" + id + ".ai";
            using (FileStream fs = File.Create(path))
            {
                new BinaryFormatter().Serialize(fs, body);
            }
            return new SelvivikId(id);
        }

        public static void Result(object value)
        {
            AppDomain.CurrentDomain.SetData("result", value);
        }
    }

    public class ContentAccessTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ca-" + Guid.NewGuid().ToString("N"));

        public ContentAccessTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static readonly Collection<string> English = new Collection<string> { "en" };

        private static void ReadRiddle()
        {
            AIRiddle body = new AIRiddle();
            body.NumberOfItems = 3;
            SelvivikId id = ContentDomain.Write(body, "0024");
            Activity activity = ContentReaderFactory.GetActivityReader(id, ActivityType.Riddle, English).GetActivity();
            ContentDomain.Result(activity.GetType().Name + " " + activity.NumberOfSubActivities + " " + activity.NumberOfItems);
        }

        private static void ReadDictation()
        {
            AIDictation body = new AIDictation();
            body.Sentences.Add(new DictationSentence());
            body.Sentences.Add(new DictationSentence());
            SelvivikId id = ContentDomain.Write(body, "0020");
            Activity activity = ContentReaderFactory.GetActivityReader(id, ActivityType.Dictation, English).GetActivity();
            ContentDomain.Result(activity.GetType().Name + " " + activity.NumberOfSubActivities + " " + activity.NumberOfItems);
        }

        private static void ReadPatchwork()
        {
            AIPatchwork body = new AIPatchwork();
            body.NumberOfItems = 1;
            SelvivikId id = ContentDomain.Write(body, "0025");
            Activity activity = ContentReaderFactory.GetActivityReader(id, ActivityType.Patchwork, English).GetActivity();
            ContentDomain.Result(activity.GetType().Name + " " + activity.NumberOfSubActivities + " " + activity.NumberOfItems);
        }

        [Theory]
        [InlineData("Riddle", "ActivityRiddle 1 3")]
        [InlineData("Dictation", "ActivityDictation 2 0")]
        [InlineData("Patchwork", "ActivityPatchwork 1 1")]
        public void ReaderMapsTheActivityItReadsFromItsFile(string kind, string expected)
        {
            CrossAppDomainDelegate job = kind == "Riddle" ? ReadRiddle : kind == "Dictation" ? (CrossAppDomainDelegate)ReadDictation : ReadPatchwork;
            Assert.Equal(expected, ContentDomain.Run<string>(_dir, job));
        }

        private static void ReadMissing()
        {
            try
            {
                ContentReaderFactory.GetActivityReader(new SelvivikId("02123456002400000009"), ActivityType.Riddle, English);
                ContentDomain.Result("read");
            }
            catch (ContentAccessException e)
            {
                ContentDomain.Result(e.GetType().Name);
            }
        }

        [Fact]
        public void MissingActivityFileIsAReadingError()
        {
            Assert.Equal("ContentReadingException", ContentDomain.Run<string>(_dir, ReadMissing));
        }

        [Fact]
        public void UnmappedActivityTypeIsRefused()
        {
            Assert.Throws<ContentMappingException>(() => ContentReaderFactory.GetActivityReader(new SelvivikId("02123456002400000001"), ActivityType.Undefined, English));
        }

        [Fact]
        public void ConjugationAccessConjugatesAFrenchVerbThroughTheLibrary()
        {
            ConjugationTense tense = new ConjugationTense();
            Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs.Conjugation conjugation = ConjugationAccess.Instance.GetConjugationOfVerb(ConjugationLibrary.ConjuLanguage.Fra, "parler", tense);

            Assert.NotEmpty(conjugation.ConjugationLines);
            Assert.Same(tense, conjugation.Tense);
            Assert.Contains(conjugation.ConjugationLines, line => System.Linq.Enumerable.Any(line.Forms, form => System.Linq.Enumerable.Any(form.Elements, e => e.TextType == ConjugationTextType.FlexedForm && e.Text.Length > 0)));
        }

        [Fact]
        public void PortugueseHasNoConjugationLanguage()
        {
            Assert.Throws<ContentMappingException>(() => ConjugationAccess.GetConjugationLanguage(new SelvivikId("08123456003000000001")));
        }
    }
}
