/*
 * Reads the generated sample product back through the content readers and accessors and checks the
 * business objects they build. SampleContent writes the sample once per test class into a unique
 * temporary folder and adds backslash-named copies of its files. ContentDomain.Run then creates a
 * new application domain whose configuration points ContentPath at that folder and declares local,
 * non-expiring caches. A static job runs in that domain, takes its argument from domain data
 * through Arg and sends back one value through Result under "result". Most results are flattened
 * to a single string, so one assertion covers the type, the counts and the text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.Types;
using TellMeMore.Tests.DataAccessCore;
using Xunit;
using Activity = Selvivik.TellMeMore.BusinessData.Content.Global.Activity;
using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
using Generator = SampleProduct.Program;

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
        /// <summary>
        /// settings is inserted as extra appSettings entries before ContentPath. The trailing "/"
        /// is added here, so callers pass the folder without one.
        /// </summary>
        public static T Run<T>(string contentDir, CrossAppDomainDelegate job, object arg = null, string settings = "")
        {
            const string settingsType = "Selvivik.TellMeMore.Cache.CacheSettingsSection, Selvivik.TellMeMore.Cache";
            const string providersType = "Selvivik.TellMeMore.Cache.Provider.Configuration.ProviderSection, Selvivik.TellMeMore.Cache";
            // Each name gets both a section declaration and a Local, NoExpiration element, so
            // every cache in this list is configured the same way.
            string[] caches = { "activitiesCache", "commonContentCache", "glossaryCache", "grammarCache" };
            AppDomain domain = Domains.Create("content", "<add key=\"ApplicationExecution\" value=\"ReadOnlySolution\"/><add key=\"ResourceEnable\" value=\"false\"/>" +
                settings + "<add key=\"ContentPath\" value=\"" + contentDir + "/\"/>", null,
                string.Concat(Array.ConvertAll(caches, c => "<section name=\"" + c + "\" type=\"" + settingsType + "\"/>")) +
                "<section name=\"CacheProviderBase\" type=\"" + providersType + "\"/>",
                string.Concat(Array.ConvertAll(caches, c => "<" + c + " cacheName=\"" + c + "\" cacheLocation=\"Local\" lifecycleMode=\"NoExpiration\"/>")) +
                "<CacheProviderBase><providers defaultProvider=\"local\">" +
                "<add name=\"local\" type=\"Selvivik.TellMeMore.Cache.Access.Local, Selvivik.TellMeMore.Cache\"/></providers></CacheProviderBase>");
            // "dir" and "arg" are set after the domain is created and before the job runs. arg
            // crosses the domain boundary, so it must be serializable, as the object array of an
            // enum and a bool is.
            domain.SetData("dir", contentDir);
            domain.SetData("arg", arg);
            return Domains.RunOnce<T>(domain, job);
        }

        public static void Result(object value)
        {
            AppDomain.CurrentDomain.SetData("result", value);
        }

        public static T Arg<T>()
        {
            // Casts whatever Run stored; a null arg with a value-type T throws, so a job asks only
            // for the argument its test passes.
            return (T)AppDomain.CurrentDomain.GetData("arg");
        }
    }

    /// <summary>
    /// The sample product (tools/SampleProduct) written once for the test class. Each content file is
    /// also copied under the name the readers' backslash paths give it without MONO_IOMAP.
    /// </summary>
    public sealed class SampleContent : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps repeated or parallel runs apart, and Dispose removes the
        /// whole tree.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "sample-content-" + Guid.NewGuid().ToString("N"));

        public string Content { get { return Path.Combine(_root, "sample", "Content"); } }

        public SampleContent()
        {
            Generator.Generate(Path.Combine(_root, "sample"), Path.Combine(_root, "sample.sql"), null, false);
            // GetFiles returns the full list before any copy is made, so the new copies are not
            // visited again.
            foreach (string file in Directory.GetFiles(Content, "*", SearchOption.AllDirectories))
            {
                // Under MONO_IOMAP=all (TellMeMore.Tests.runsettings) the backslash name is the file itself.
                string copy = Content + "/" + file.Substring(Content.Length + 1).Replace('/', '\\');
                // A file directly under Content has no separator to replace, so its copy name is
                // the file itself. The check skips it, as it does whenever the backslash name
                // resolves to the original, because File.Copy onto an existing file throws.
                // Content/a/b.ai, for example, gets a copy named Content/a\b.ai.
                if (!File.Exists(copy))
                {
                    File.Copy(file, copy);
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }
    }

    /// <summary>
    /// The sample is generated once for all tests of the class and deleted after the last one.
    /// </summary>
    public class ContentAccessTests : IClassFixture<SampleContent>
    {
        private readonly SampleContent _sample;

        public ContentAccessTests(SampleContent sample)
        {
            _sample = sample;
        }

        /// <summary>
        /// French is the list most readers here receive; English is used only for the error cases.
        /// </summary>
        private static readonly Collection<string> English = new Collection<string> { "en" };
        private static readonly Collection<string> French = new Collection<string> { "fr-FR" };

        /// <summary>The first placeholder text of the sample ("Sample &lt;kind&gt; ..." or a translation) in a business object.</summary>
        private static string SampleText(object value, int depth = 0)
        {
            // Strings are tested first, because a string is itself IEnumerable and would otherwise
            // be searched character by character. Only strings starting with "Sample " or "("
            // count. Any other string, a null, or a depth beyond 8 gives null, and the search
            // moves on.
            string text = value as string;
            if (text != null || value == null || depth > 8)
                return text != null && (text.StartsWith("Sample ", StringComparison.Ordinal) || text.StartsWith("(", StringComparison.Ordinal)) ? text : null;
            // Dictionaries are searched by their values, other collections by their items, and
            // objects of the business namespaces by their non-indexed properties. Any other
            // object, such as a number or a date, has nothing to search. The first match in this
            // depth-first order wins.
            IEnumerable items = value is IDictionary ? ((IDictionary)value).Values : value as IEnumerable;
            IEnumerable<object> parts = items != null ? items.Cast<object>()
                : (value.GetType().Namespace ?? "").StartsWith("Selvivik.", StringComparison.Ordinal)
                    ? value.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => p.GetValue(value, null))
                    : Enumerable.Empty<object>();
            return parts.Select(part => SampleText(part, depth + 1)).FirstOrDefault(found => found != null);
        }

        private static void ReadGenerated()
        {
            object[] arg = ContentDomain.Arg<object[]>();
            // arg[0] is the activity kind, and arg[1] says whether to take the text from
            // sub-activity 0 instead of the activity.
            ActivityType kind = (ActivityType)arg[0];
            // A single conjugated verb is played by the conjugated-verbs reader (BpConjugatedVerb).
            IActivityReader reader = ContentReaderFactory.GetActivityReader(new SelvivikId(Generator.ActivityId(kind)),
                kind == ActivityType.ConjugatedVerb ? ActivityType.ConjugatedVerbs : kind, French);
            Activity activity = reader.GetActivity();
            string text = (bool)arg[1] ? SampleText(reader.GetSubActivity(0)) : SampleText(activity);
            // When no text is found, the concatenation ends in a space, which Trim removes, giving
            // for example "ActivityWordOrderWithoutReco 1 1".
            ContentDomain.Result((activity.GetType().Name + " " + activity.NumberOfSubActivities + " " + activity.NumberOfItems + " " + text).Trim());
        }

        /// <summary>
        /// Every activity kind of the sample product, read from the generator's files by its reader: the
        /// business class, its sub-activity and item counts, and the kind's own text from the activity or
        /// (sub = true) from its first sub-activity. KeyVocabulary, KeyGrammarExplanations and
        /// FreeModeGlossary have no content reader (BusinessObjects builds them from the database).
        /// </summary>
        [Theory]
        [InlineData(ActivityType.DialogueExpressionWithoutReco, true, "ActivityDialogueExpressionWithoutReco 2 1 Sample DialogueExpressionWithoutReco text")]
        [InlineData(ActivityType.DialogueExpressionWithReco, true, "ActivityDialogueExpressionWithReco 2 1 Sample DialogueExpressionWithReco text")]
        [InlineData(ActivityType.DialogueComprehensionWithoutReco, true, "ActivityDialogueComprehensionWithoutReco 2 1 Sample DialogueComprehensionWithoutReco text")]
        [InlineData(ActivityType.DialogueComprehensionWithReco, true, "ActivityDialogueComprehensionWithReco 2 1 Sample DialogueComprehensionWithReco text")]
        [InlineData(ActivityType.WordOrderWithoutReco, false, "ActivityWordOrderWithoutReco 1 1")]
        [InlineData(ActivityType.WordOrderWithReco, false, "ActivityWordOrderWithReco 1 1")]
        [InlineData(ActivityType.PronunciationSentence, true, "ActivityPronunciationSentence 1 1 Sample PronunciationSentence text")]
        [InlineData(ActivityType.SentencePractice, true, "ActivitySentencePractice 2 1 Sample SentencePractice text")]
        [InlineData(ActivityType.WordAssociation, true, "ActivityWordAssociation 1 1 Sample WordAssociation left1")]
        [InlineData(ActivityType.GrammarPractice, true, "ActivityGrammarPractice 2 1 Sample GrammarPractice text")]
        [InlineData(ActivityType.PronunciationPhoneme, false, "ActivityPronunciationPhoneme 2 1 Sample PronunciationPhoneme text")]
        [InlineData(ActivityType.PronunciationWord, false, "ActivityPronunciationWord 1 1")]
        [InlineData(ActivityType.CrosswordsAudioDiffusion, true, "ActivityCrosswordsAudioDiffusion 2 1 (fr-FR) CrosswordsAudioDiffusion")]
        [InlineData(ActivityType.CrosswordsTranslation, true, "ActivityCrosswordsTranslation 2 1 (fr-FR) CrosswordsTranslation")]
        [InlineData(ActivityType.MediumWordAssociationWithReco, true, "ActivityMediumWordAssociationWithReco 1 1 Sample MediumWordAssociationWithReco text1")]
        [InlineData(ActivityType.MediumWordAssociationWithoutReco, true, "ActivityMediumWordAssociationWithoutReco 1 1 Sample MediumWordAssociationWithoutReco text1")]
        [InlineData(ActivityType.RightWordWithoutReco, false, "ActivityRightWordWithoutReco 1 1")]
        [InlineData(ActivityType.RightWordWithReco, false, "ActivityRightWordWithReco 1 1")]
        [InlineData(ActivityType.Dictation, true, "ActivityDictation 2 1 Sample Dictation text")]
        [InlineData(ActivityType.FillInTheBlanks, true, "ActivityFillInTheBlanks 1 1 Sample")]
        [InlineData(ActivityType.MysteryPhrase, true, "ActivityMysteryPhrase 1 1 Sample MysteryPhrase text")]
        [InlineData(ActivityType.FreeDialogue, false, "ActivityFreeDialogue 2 1 Sample FreeDialogue text")]
        [InlineData(ActivityType.Riddle, true, "ActivityRiddle 1 1 Sample Riddle text")]
        [InlineData(ActivityType.Patchwork, true, "ActivityPatchwork 1 1 Sample Patchwork text1")]
        [InlineData(ActivityType.Question, true, "ActivityQuestion 1 1 Sample Question text")]
        [InlineData(ActivityType.VideoSupport, false, "ActivityVideoSupport 2 1 Sample VideoSupport text")]
        [InlineData(ActivityType.GrammarLink, true, "ActivityGrammarLink 1 1 (en-GB) Sample grammar point")]
        [InlineData(ActivityType.GrammarExplanation, false, "ActivityGrammarExplanation 2 2")]
        [InlineData(ActivityType.ConjugatedVerbs, false, "ActivityConjugatedVerbs 0 0")]
        [InlineData(ActivityType.ConjugatedVerb, false, "ActivityConjugatedVerbs 0 0")]
        [InlineData(ActivityType.Glossary, false, "ActivityGlossary 9 9")]
        [InlineData(ActivityType.TextTransformation, false, "ActivityTextTransformation 1 1")]
        [InlineData(ActivityType.RolePlayingDubbing, false, "ActivityRolePlayingDubbing 2 1 Sample RolePlayingVideoSupport text")]
        [InlineData(ActivityType.Writing, false, "ActivityWriting 1 1")]
        [InlineData(ActivityType.RolePlayingVideoSupport, false, "ActivityRolePlayingVideoSupport 2 1 Sample RolePlayingVideoSupport text")]
        [InlineData(ActivityType.WordAndThemes, true, "ActivityWordAndThemes 1 1 Sample WordAndThemes writingtext")]
        [InlineData(ActivityType.WordAndFunctions, false, "ActivityWordAndFunctions 1 1")]
        [InlineData(ActivityType.MapPlacement, true, "ActivityMapPlacement 1 1 Sample MapPlacement text")]
        [InlineData(ActivityType.CulturalCards, true, "ActivityCulturalCards 1 1 Sample CulturalCards text")]
        [InlineData(ActivityType.CulturalCard, true, "ActivityCulturalCard 1 1 Sample CulturalCard text")]
        [InlineData(ActivityType.Maps, false, "ActivityMaps 1 1")]
        [InlineData(ActivityType.Map, false, "ActivityMap 1 1")]
        [InlineData(ActivityType.MixedWordsAudioDiffusion, false, "ActivityMixedWordsAudioDiffusion 1 1")]
        [InlineData(ActivityType.MixedWordsText, false, "ActivityMixedWordsText 1 1")]
        public void ReaderMapsTheActivityItReadsFromItsFile(ActivityType kind, bool sub, string expected)
        {
            // Each row runs in its own new domain, so caches filled while reading one kind cannot
            // serve another.
            Assert.Equal(expected, ContentDomain.Run<string>(_sample.Content, ReadGenerated, new object[] { kind, sub }));
        }

        private static void ReadMappedIds()
        {
            // The content is taken from ActivityAccess and changed in place before the reader is
            // created. The reader takes bodies through the same activities cache, so it sees the
            // glossary slice over positions 0 to 5.
            SelvivikId dialogue = new SelvivikId(Generator.ActivityId(ActivityType.FreeDialogue));
            // Only the reply of the objective's first (general) pattern has a glossary word.
            ((AIFreeDialog)ActivityAccess.GetActivityContent(dialogue)).Objectives[0].Patterns[0].Answers[0].Answers[0].Sentence
                .AddSlice(new GlossaryLink { IndexStart = 0, IndexEnd = 5 }, Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink);
            IFreeDialogue reader = (IFreeDialogue)ContentReaderFactory.GetActivityReader(dialogue, ActivityType.FreeDialogue, French);
            // The question's two patterns come first, then the objective's.
            SelvivikId reply = reader.GetSubActivityItem(0, 0).Patterns[2].ComputerAnswers[0].Answer[0].Message.Id;
            // The cultural cards are read from the library id the factory builds for "en-GB",
            // through the by-id reader interface.
            ISubActivityReaderById library = (ISubActivityReaderById)ContentReaderFactory.GetActivityReader(ContentReaderFactory.GetCulturalCardsActivityId("en-GB"), ActivityType.CulturalCards, French);
            string card = Generator.ActivityId(ActivityType.CulturalCard);
            // The count is 1 only if the reply found at Patterns[2] still carries the one slice
            // added above. The card's sub-activity id must be the card's own id with "48"
            // appended, which gives "1 True" in all.
            ContentDomain.Result(FormReaderFactory.GetFormReader(reply, French).GetPositionsOfContextualForms().Count + " " +
                                 (library.GetSubActivityById(new SelvivikId(card)).ActivityId.ToString() == card + "48"));
        }

        /// <summary>
        /// The ids a reader builds lead back to their own content: a reply of the objective's general
        /// patterns is read back from that pattern (its glossary word), and a card read from the
        /// cultural library gets a sub-activity id of its own.
        /// </summary>
        [Fact]
        public void MappedIdsLeadBackToTheirOwnContent()
        {
            Assert.Equal("1 True", ContentDomain.Run<string>(_sample.Content, ReadMappedIds));
        }

        private static void ReadDictionary()
        {
            SelvivikId glossary = ContentReaderFactory.GetGlossaryActivityId("en-GB");
            // Grammar ids join Generator.GrammarFolder with a fixed numeric suffix; the same
            // prefix with another suffix names the grammar part read below.
            SelvivikId grammarPoint = new SelvivikId(Generator.GrammarFolder + "00000001");
            // Each InlineData value selects one case; a value that matches no case stores no
            // result.
            switch (ContentDomain.Arg<string>())
            {
                case "Glossary.di":
                    NeutralForm book = GlossaryAccess.GetGlossaryNeutralForm(glossary, 2);
                    ContentDomain.Result(book.Writing + " " + book.IdLevel);
                    break;
                case "glossary.acc":
                    // Translations and Transcriptions are keyed by language: the French
                    // translation list of entry 3 gives "(fr-FR) cat", and the English
                    // transcription of entry 4 gives "dance".
                    ContentDomain.Result(((IList)GlossaryAccess.GetGlossaryTranslation(glossary, 3).Translations["fr-FR"])[0] + " " +
                                         GlossaryAccess.GetGlossarySound(glossary, 4).Transcriptions["en-GB"]);
                    break;
                case "Letters.di":
                    ContentDomain.Result(Keys(GlossaryAccess.GetGlossaryNeutralFormSortedByLetter(glossary).SortedNeutralFormByLetter));
                    break;
                case "Levels.di":
                    // Level 2 of the by-level table is itself a by-letter table, so its keys are
                    // listed the same way as in the Letters.di case.
                    ContentDomain.Result(Keys(((SortedNFByLetter)GlossaryAccess.GetGlossaryNeutralFormSortedByLevel(glossary).SortedNeutralFormByLevel[2]).SortedNeutralFormByLetter));
                    break;
                case "GrammarPoints.di":
                    ContentDomain.Result(GrammarAccess.GetGrammarPoint(grammarPoint).Titles["fr-FR"]);
                    break;
                case "GrammarSubPoints.di":
                    ContentDomain.Result(GrammarAccess.GetGrammarSubPoint(grammarPoint, 1).Title["fr-FR"]);
                    break;
                case "GrammarParts.di":
                    GrammarPart part = GrammarAccess.GetGrammarPart(new SelvivikId(Generator.GrammarFolder + "00009001"));
                    ContentDomain.Result(((Collection<GrammarPartMedium>)part.Media["fr-FR"])[0].GrammarSubPointListId[0]);
                    break;
                case "Common":
                    // The four counts are appended without separators, so "n. 1112" reads as 1, 1,
                    // 1 and 2 only while every count stays a single digit.
                    ContentDomain.Result(CommonAccess.GetGrammarCategory(1).Abbreviations["fr-FR"] + " " + CommonAccess.GetTenses().Table.Count +
                        CommonAccess.GetNatures().Table.Count + CommonAccess.GetFunctions().Table.Count + CommonAccess.GetGrammarPointCategories().Categories.Count);
                    break;
                case "Semantic.di":
                    LexicalFamily all = CommonAccess.GetSemanticFamilies(French);
                    // Families[0] is followed four levels down to one id, and IsMemberOfFamily
                    // checks an id against a family id given as a number.
                    ContentDomain.Result(all.Families.Count + " " + all.Families[0].Families[0].Families[0].Families[0].Id + " " + CommonAccess.IsMemberOfFamily(270512, 270000));
                    break;
                case "Maps.di":
                    ContentDomain.Result(ContentReaderFactory.AreMapsAvailable("en-GB") + " " + CommonAccess.GetMaps(ContentReaderFactory.GetMapsActivityId("en-GB")).MapList[0].ActivityId);
                    break;
                case "CulturalThemes.di":
                    ContentDomain.Result(ContentReaderFactory.AreCulturalCardsAvailable("en-GB") + " " +
                        ((Theme)CommonAccess.GetCulturalThemes(ContentReaderFactory.GetCulturalCardsActivityId("en-GB")).Themes[1]).CulturalCards.Count);
                    break;
            }
        }

        private static string Keys(IDictionary table)
        {
            // Keys are sorted, so the text does not depend on the table's enumeration order; the
            // Letters.di case gives "A B C D".
            return string.Join(" ", table.Keys.Cast<object>().OrderBy(k => k));
        }

        /// <summary>
        /// The sample's dictionaries read through the glossary, grammar and common accessors, from the
        /// ids the factory builds for an English course.
        /// </summary>
        [Theory]
        [InlineData("Glossary.di", "book 2")]
        [InlineData("glossary.acc", "(fr-FR) cat dance")]
        [InlineData("Letters.di", "A B C D")]
        [InlineData("Levels.di", "B")]
        [InlineData("GrammarPoints.di", "(fr-FR) Sample grammar point")]
        [InlineData("GrammarSubPoints.di", "(fr-FR) Sample grammar rule")]
        [InlineData("GrammarParts.di", "01000000100200000100")]
        [InlineData("Common", "n. 1112")]
        [InlineData("Semantic.di", "4 270512 True")]
        [InlineData("Maps.di", "True 01000001004900000001")]
        [InlineData("CulturalThemes.di", "True 2")]
        public void DictionaryIsReadThroughItsAccessor(string dictionary, string expected)
        {
            Assert.Equal(expected, ContentDomain.Run<string>(_sample.Content, ReadDictionary, dictionary));
        }

        private static void ReadMissing()
        {
            try
            {
                // The id given here has no generated file, so reading it must fail with a
                // ContentAccessException.
                ContentReaderFactory.GetActivityReader(new SelvivikId("02123456002400000009"), ActivityType.Riddle, English);
                ContentDomain.Result("read");
            }
            catch (ContentAccessException e)
            {
                // Only the type name is sent back, so the host can tell the reading error from
                // other ContentAccessException types through a plain string.
                ContentDomain.Result(e.GetType().Name);
            }
        }

        [Fact]
        public void MissingActivityFileIsAReadingError()
        {
            Assert.Equal("ContentReadingException", ContentDomain.Run<string>(_sample.Content, ReadMissing));
        }

        [Fact]
        public void UnmappedActivityTypeIsRefused()
        {
            // Called in the test's own domain with no content configuration;
            // ActivityType.Undefined must be refused with ContentMappingException.
            Assert.Throws<ContentMappingException>(() => ContentReaderFactory.GetActivityReader(new SelvivikId("02123456002400000001"), ActivityType.Undefined, English));
        }

        [Fact]
        public void ConjugationAccessConjugatesAFrenchVerbThroughTheLibrary()
        {
            ConjugationTense tense = new ConjugationTense();
            // The verb is conjugated through the library with a default tense, and the lines must
            // include at least one flexed form with text.
            Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs.Conjugation conjugation = ConjugationAccess.Instance.GetConjugationOfVerb(ConjugationLibrary.ConjuLanguage.Fra, "parler", tense);

            Assert.NotEmpty(conjugation.ConjugationLines);
            Assert.Same(tense, conjugation.Tense);
            Assert.Contains(conjugation.ConjugationLines, line => System.Linq.Enumerable.Any(line.Forms, form => System.Linq.Enumerable.Any(form.Elements, e => e.TextType == ConjugationTextType.FlexedForm && e.Text.Length > 0)));
        }

        [Fact]
        public void ConjugationAccessImposesTheAuxiliaryMarkedAfterTheVerb()
        {
            // Passé composé (mood 0, tense 4): "monter" takes être unless "{avoir}" imposes avoir.
            ConjugationTense tense = new ConjugationTense { MoodId = 0, TenseId = 4 };
            Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs.Conjugation conjugation = ConjugationAccess.Instance.GetConjugationOfVerb(ConjugationLibrary.ConjuLanguage.Fra, "monter {avoir}", tense);

            // Person 0, form 0, element 1 is the auxiliary, so "ai" shows that "{avoir}" after the
            // verb imposed avoir in place of être.
            Assert.Equal("ai", conjugation.ConjugationLines[0].Forms[0].Elements[1].Text);
        }

        [Fact]
        public void EnglishReflexiveVerbKeepsOneself()
        {
            // PreConjugation must return the reflexive English verb unchanged, including
            // "oneself".
            Assert.Equal("to enjoy oneself", ConjugationAccess.Instance.PreConjugation(ConjugationLibrary.ConjuLanguage.Ang, "to enjoy oneself"));
        }

        [Fact]
        public void PortugueseHasNoConjugationLanguage()
        {
            // The course id given here has no conjugation language, so the lookup throws
            // ContentMappingException.
            Assert.Throws<ContentMappingException>(() => ConjugationAccess.GetConjugationLanguage(new SelvivikId("08123456003000000001")));
        }
    }
}
