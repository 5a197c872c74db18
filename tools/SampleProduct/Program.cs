// Sample product generator: writes a small, complete product in the forms the site reads.
//   mono SampleProduct.exe <outputFolder> [sqlFile] [--compact] [--strings <sourceRoot>]
// <outputFolder> gets Content\ (the .ai activity bodies and .di dictionaries, BinaryFormatter as
// Serializer.DeserializeFromFile reads them), Media\ (placeholder media under the names the
// MediumHandler builds), Resources\<lang>\Global.xml + Resources\global.xml + Resources\audio\
// (UI strings, XmlSerializer of ResourceElementCollection) and ProductSettings\<productId>.xml
// (free-mode configuration, XmlSerializer of FreeModeConfiguration), ProductInformation\<productId>\
// (blank product documents). Folders are real folders, as
// the site sees the code's backslash paths under MONO_IOMAP=all. [sqlFile] (default
// database/sample-product.sql) gets the course structure as plain INSERTs into the tables of
// database/schema.sql, with the ids of the content files. --compact also packs the content
// through CompactedContentAccess.Create (for SelvivikCompactedContent=true/hybrid), with the media written
// under Content\ (the site's one mapping table serves both: MediaPath = ContentPath).
// --strings scans the sources under <sourceRoot> for the STR_* names and the names handed to LocalizationUtility that the pages ask for, and gives
// each one a placeholder text. All texts are placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.Product;
using Selvivik.TellMeMore.Resources.Types;
using Selvivik.TellMeMore.Types;
using Medium = Selvivik.EditorialContent.Exploitation.Medium;
using ContentMediumType = Selvivik.EditorialContent.Exploitation.Enumerations.MediumType;
using ContentActivityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;
using CharacterInformation = Selvivik.EditorialContent.Exploitation.Enumerations.CharacterInformation;
using SliceType = Selvivik.EditorialContent.Exploitation.Enumerations.SliceType;

namespace SampleProduct
{
    public static class Program
    {
        public const string ProductId = "SAMPLE01";
        public const string DisciplineId = "00001";          // p_disciplines: English (en-GB)
        public const string Disc = "01";                     // content prefix of discipline 00001
        public const string Course = "000001";               // C<content6> of the learning path
        public const string LibraryCourse = "000000";        // library content (ContentReaderFactory.CENTER_ID)
        public const string LearningPathId = "LP0001";
        public const string LevelListId = "LL01";
        public static readonly string[] Languages = { "en-GB", "fr-FR" };
        public static readonly string[] Levels = { "1", "2", "3" };

        // Every activity type of the content: content class of its reader (Selvivik.TellMeMore.ContentAccess),
        // sequence (1 or 2), workshop.
        public static readonly object[][] Activities =
        {
            new object[] { ActivityType.DialogueExpressionWithoutReco, typeof(AIDialogue), 1, WorkshopType.Speaking },
            new object[] { ActivityType.DialogueExpressionWithReco, typeof(AIDialogue), 1, WorkshopType.Speaking },
            new object[] { ActivityType.DialogueComprehensionWithoutReco, typeof(AIDialogue), 1, WorkshopType.Listening },
            new object[] { ActivityType.DialogueComprehensionWithReco, typeof(AIDialogue), 1, WorkshopType.Listening },
            new object[] { ActivityType.WordOrderWithoutReco, typeof(AIWordOrder), 1, WorkshopType.Grammar },
            new object[] { ActivityType.WordOrderWithReco, typeof(AIWordOrder), 1, WorkshopType.Speaking },
            new object[] { ActivityType.PronunciationSentence, typeof(AIPronunciationSentence), 1, WorkshopType.Speaking },
            new object[] { ActivityType.SentencePractice, typeof(AIPractice), 1, WorkshopType.Vocabulary },
            new object[] { ActivityType.WordAssociation, typeof(AIWordAssociation), 1, WorkshopType.Vocabulary },
            new object[] { ActivityType.GrammarPractice, typeof(AIPractice), 1, WorkshopType.Grammar },
            new object[] { ActivityType.PronunciationPhoneme, typeof(AIPronunciationPhoneme), 1, WorkshopType.Speaking },
            new object[] { ActivityType.PronunciationWord, typeof(AIBase), 1, WorkshopType.Speaking },
            new object[] { ActivityType.CrosswordsAudioDiffusion, typeof(AIWordsGrid), 1, WorkshopType.Bonus },
            new object[] { ActivityType.CrosswordsTranslation, typeof(AIWordsGrid), 1, WorkshopType.Bonus },
            new object[] { ActivityType.MediumWordAssociationWithReco, typeof(AIMediumWordAssociation), 1, WorkshopType.Vocabulary },
            new object[] { ActivityType.MediumWordAssociationWithoutReco, typeof(AIMediumWordAssociation), 1, WorkshopType.Vocabulary },
            new object[] { ActivityType.RightWordWithoutReco, typeof(AIRightWord), 1, WorkshopType.Vocabulary },
            new object[] { ActivityType.RightWordWithReco, typeof(AIRightWord), 1, WorkshopType.Speaking },
            new object[] { ActivityType.Dictation, typeof(AIDictation), 1, WorkshopType.Writing },
            new object[] { ActivityType.FillInTheBlanks, typeof(AIFillInTheBlanks), 1, WorkshopType.Grammar },
            new object[] { ActivityType.MysteryPhrase, typeof(AIMysteryPhrase), 1, WorkshopType.Bonus },
            new object[] { ActivityType.FreeDialogue, typeof(AIFreeDialog), 1, WorkshopType.Speaking },
            new object[] { ActivityType.Riddle, typeof(AIRiddle), 1, WorkshopType.Bonus },
            new object[] { ActivityType.Patchwork, typeof(AIPatchwork), 1, WorkshopType.Bonus },
            new object[] { ActivityType.Question, typeof(AIVideoQuestions), 2, WorkshopType.Listening },
            new object[] { ActivityType.VideoSupport, typeof(AIAudioVideo), 2, WorkshopType.Listening },
            new object[] { ActivityType.GrammarLink, typeof(AIBase), 2, WorkshopType.Grammar },
            new object[] { ActivityType.GrammarExplanation, typeof(AIBase), 2, WorkshopType.Grammar },
            new object[] { ActivityType.ConjugatedVerbs, typeof(AIBase), 2, WorkshopType.Grammar },
            new object[] { ActivityType.KeyVocabulary, typeof(AIBase), 2, WorkshopType.Vocabulary },
            new object[] { ActivityType.KeyGrammarExplanations, typeof(AIBase), 2, WorkshopType.Grammar },
            new object[] { ActivityType.Glossary, typeof(AIBase), 2, WorkshopType.Vocabulary },
            new object[] { ActivityType.TextTransformation, typeof(AITextTransformation), 2, WorkshopType.Writing },
            new object[] { ActivityType.RolePlayingDubbing, typeof(AIRolePlaying), 2, WorkshopType.Speaking },
            new object[] { ActivityType.ConjugatedVerb, typeof(AIBase), 2, WorkshopType.Grammar },
            new object[] { ActivityType.Writing, typeof(AIWrittenExpression), 2, WorkshopType.Writing },
            new object[] { ActivityType.RolePlayingVideoSupport, typeof(AIAudioVideo), 2, WorkshopType.Listening },
            new object[] { ActivityType.WordAndThemes, typeof(AILexicalField), 2, WorkshopType.Thematic },
            new object[] { ActivityType.WordAndFunctions, typeof(AIGrammaticalNature), 2, WorkshopType.Grammar },
            new object[] { ActivityType.FreeModeGlossary, typeof(AIBase), 2, WorkshopType.Vocabulary },
            new object[] { ActivityType.MapPlacement, typeof(AIMapPlacement), 2, WorkshopType.Cultural },
            new object[] { ActivityType.CulturalCards, typeof(AICulturalCard), 2, WorkshopType.Cultural },
            new object[] { ActivityType.Maps, typeof(AIMap), 2, WorkshopType.Cultural },
            new object[] { ActivityType.MixedWordsAudioDiffusion, typeof(AIWordsGrid), 2, WorkshopType.Thematic },
            new object[] { ActivityType.CulturalCard, typeof(AICulturalCard), 2, WorkshopType.Cultural },
            new object[] { ActivityType.Map, typeof(AIMap), 2, WorkshopType.Cultural },
            new object[] { ActivityType.MixedWordsText, typeof(AIWordsGrid), 2, WorkshopType.Thematic },
        };

        // Ids of the special content the readers look up by discipline (ContentReaderFactory / CommonAccess).
        public static readonly string GlossaryFolder = Disc + LibraryCourse + "1001";
        public static readonly string GrammarFolder = Disc + LibraryCourse + "1002";
        public static readonly string MapsFolder = Disc + LibraryCourse + "1006";
        public static readonly string CulturalFolder = Disc + LibraryCourse + "1010";

        // The glossary's words (neutral form and sound ids 1 to 9) and their levels: three nouns, then the verbs, one in each
        // level that the conjugation's level list offers (1 to 5) and two in level 2.
        public static readonly string[] GlossaryWords = { "apple", "book", "cat", "dance", "bake", "borrow", "call", "cook", "dream" };
        public static readonly int[] GlossaryLevels = { 1, 2, 3, 1, 2, 2, 3, 4, 5 };

        private static readonly byte[] Jpeg = Convert.FromBase64String(
            "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABALDA4MChAODQ4SERATGCgaGBYWGDEjJR0oOjM9PDkzODdASFxOQERXRTc4UG1RV19iZ2hnPk1xeXBkeFxlZ2P/" +
            "wAALCAABAAEBAREA/8QAFAABAAAAAAAAAAAAAAAAAAAAB//EABQQAQAAAAAAAAAAAAAAAAAAAAD/2gAIAQEAAD8AQH//2Q==");

        private const string SampleCurves = "0 40 80 60 20 0|0 30 -30 20 -20 0|1000";
        private static string _root;
        // Media folder: Media\, or Content\ when the content is packed (one mapping table serves both, MediaPath = ContentPath).
        private static string _media = "Media";
        private static readonly StringBuilder Sql = new StringBuilder();
        private static readonly List<string[]> Strings = new List<string[]>();
        private static int _stringCounter;

        /// <summary>20-character activity id: discipline, content, right (= activity type), number.</summary>
        public static string ActivityId(ActivityType type)
        {
            // A pronunciation sentence of its own is read from a PronunciationSentenceFile (SentenceReaderFactory).
            int right = type == ActivityType.PronunciationSentence ? (int)ActivityType.PronunciationSentenceFile : (int)type;
            // A pronunciation word's id names a glossary word (PronunciationWord reader): the word pronunciation's right and the neutral form ("book").
            if (type == ActivityType.PronunciationWord) return Disc + Course + ((int)ContentActivityType.LearningWordPronunciation).ToString("0000") + "00000002";
            return Disc + Course + right.ToString("0000") + "00000001";
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SampleProduct <outputFolder> [sqlFile] [--compact] [--strings <sourceRoot>]");
                return 1;
            }
            List<string> rest = args.Skip(1).ToList();
            int s = rest.IndexOf("--strings");
            string sourceRoot = s >= 0 && s + 1 < rest.Count ? rest[s + 1] : null;
            if (s >= 0) rest.RemoveRange(s, Math.Min(2, rest.Count - s));
            bool compact = rest.Remove("--compact");
            string sqlFile = rest.Count > 0 ? rest[0] : Path.Combine("database", "sample-product.sql");
            Generate(args[0], sqlFile, sourceRoot, compact);
            Console.WriteLine("Sample product written to " + args[0] + " and " + sqlFile);
            return 0;
        }

        public static void Generate(string outputFolder, string sqlFile, string sourceRoot, bool compact)
        {
            _root = Path.GetFullPath(outputFolder);
            _media = compact ? "Content" : "Media";
            Sql.Clear(); Strings.Clear(); _stringCounter = 0;
            Sql.AppendLine("-- Sample product written by tools/SampleProduct (placeholder texts). Load after schema.sql.");
            Sql.AppendLine("SET NAMES utf8mb4;");
            WriteActivities();
            WriteLibrary();
            WriteCourseStructure();
            WritePda();
            WriteProduct();
            WriteResources(sourceRoot);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sqlFile)));
            File.WriteAllText(sqlFile, Sql.ToString(), new UTF8Encoding(false));
            if (compact)
            {
                CompactedContentAccess.Create(Path.Combine(_root, "Content"), 50 * 1024 * 1024);
            }
        }

        // ---- content -------------------------------------------------------------------------

        private static string ContentFolder(string id12)
        {
            string dir = Path.Combine(_root, "Content", "D" + id12.Substring(0, 2), "C" + id12.Substring(2, 6), "R" + id12.Substring(8, 4));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static void Save(string path, object content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream fs = File.Create(path))
            {
                new BinaryFormatter().Serialize(fs, content);
            }
        }

        private static void WriteActivities()
        {
            foreach (object[] row in Activities)
            {
                ActivityType type = (ActivityType)row[0];
                string id = ActivityId(type);
                AIBase body = (AIBase)Activator.CreateInstance((Type)row[1]);
                Fill(body, type.ToString(), 0);
                body.NumberOfItems = 1;
                // A word association of a type its business object reads, with distinct words: left word i goes with right word i.
                if (body is AIWordAssociation)
                {
                    AIWordAssociation association = (AIWordAssociation)body;
                    association.ExerciseType = Selvivik.EditorialContent.Exploitation.Enumerations.WordAssociationType.EAT;
                    for (int i = 0; i < association.LeftWords.Count; i++)
                    {
                        association.LeftWords[i].Text = "Sample WordAssociation left" + (i + 1);
                        association.RightWords[i].Text = "Sample WordAssociation right" + (i + 1);
                    }
                }
                // A phoneme's word shows its phoneme highlighted: a syllabation zone of the word (its first letter).
                if (body is AIPronunciationPhoneme)
                    foreach (PhonemeWord word in ((AIPronunciationPhoneme)body).Words) word.Word.AddSlice(new Zone { IndexStart = 0, IndexEnd = 0 }, SliceType.FromSyllabation);
                // A map's pictograms: the cultural theme of their icon and the cultural card they lead to (Maps.GetSubActivity).
                if (body is AIMap)
                    foreach (PositionText pictogram in ((AIMap)body).Pictograms)
                    {
                        pictogram.Text.AddSlice(new Zone { Values = { 1 } }, SliceType.Pictogram);
                        pictogram.Text.AddSlice(new Link { ActivityId = ActivityId(ActivityType.CulturalCard) }, SliceType.Link);
                    }
                // The writing's subject is a picture (medium 1, WriteMedia's image).
                if (body is AIWrittenExpression) ((AIWrittenExpression)body).Media[0].TypeOfMedium = ContentMediumType.Image;
                if (body is AIAudioVideo) Cast((AIAudioVideo)body, type.ToString());
                // The patchwork's pictures have distinct sentences.
                if (body is AIPatchwork)
                    for (int i = 0; i < ((AIPatchwork)body).Media.Count; i++) ((AIPatchwork)body).Media[i].Text.Text = "Sample Patchwork text" + (i + 1);
                // They are pictures (the medium type of their medium ids).
                if (body is AIPatchwork) foreach (MediumText picture in ((AIPatchwork)body).Media) picture.TypeOfMedium = ContentMediumType.Picture;
                // The mixed words hide CAT (row 0) and DOG (row 2) left to right in a 4x4 grid of letters.
                if (type == ActivityType.MixedWordsText || type == ActivityType.MixedWordsAudioDiffusion)
                {
                    AIWordsGrid grid = (AIWordsGrid)body;
                    string[] rows = { "CATE", "LPRS", "MDOG", "UNIB" };
                    grid.Size = 4;
                    grid.GridLetters.Clear();
                    for (int i = 0; i < grid.Words.Count; i++)
                    {
                        grid.Words[i].Line = 2 * i; grid.Words[i].Column = i; grid.Words[i].Length = 3;
                        grid.Words[i].Orientation = Selvivik.EditorialContent.Exploitation.Enumerations.TextOrientation.Left;
                        grid.Words[i].WordInfos.Text = rows[2 * i].Substring(i, 3);
                        // Each word is a glossary form (a word with help and its sound), whose text the audio mode's list replaces by the word's title.
                        grid.Words[i].WordInfos.AddSlice(new Selvivik.EditorialContent.Exploitation.GlossaryLink { WritingText = grid.Words[i].WordInfos.Text, NFWritingText = grid.Words[i].WordInfos.Text, IdSound = 1, IndexStart = 0, IndexEnd = 2 }, SliceType.Glossary);
                    }
                    for (int line = 0; line < 4; line++)
                        for (int column = 0; column < 4; column++)
                            grid.GridLetters.Add(new GridLetter { Line = line, Column = column, Letter = rows[line][column] });
                }
                // The crosswords cross "dance" (across, from 0,0) and "cat" (down, from 0,3) in a 5x5 grid; each word is
                // a glossary word: its link is read for the help on word (GlossaryLink) and for its glossarized form (Glossary).
                if (type == ActivityType.CrosswordsAudioDiffusion || type == ActivityType.CrosswordsTranslation)
                {
                    AIWordsGrid grid = (AIWordsGrid)body;
                    grid.Size = 5;
                    foreach (char letter in "dancet") grid.Letters.Add(letter);
                    string[] texts = { "dance", "cat" };
                    for (int i = 0; i < grid.Words.Count; i++)
                    {
                        grid.Words[i].Line = 0; grid.Words[i].Column = 3 * i; grid.Words[i].Length = texts[i].Length;
                        grid.Words[i].Orientation = i == 0 ? Selvivik.EditorialContent.Exploitation.Enumerations.TextOrientation.Left : Selvivik.EditorialContent.Exploitation.Enumerations.TextOrientation.DownDiag;
                        grid.Words[i].WordInfos.Text = texts[i];
                        GlossaryLink link = new GlossaryLink { IndexStart = 0, IndexEnd = texts[i].Length - 1, WritingText = texts[i], NFWritingText = texts[i], IdNF = 4 - i, IdSound = 4 - i };
                        grid.Words[i].WordInfos.AddSlice(link, SliceType.GlossaryLink);
                        grid.Words[i].WordInfos.AddSlice(link, SliceType.Glossary);
                    }
                }
                // The blank of a right-word sentence and the words of a word-order sentence are zones of its text.
                if (body is AIRightWord) ((AIRightWord)body).Sentence.AddSlice(new Zone { IndexStart = 0, IndexEnd = 5 }, SliceType.WordZone);
                if (body is AIWordOrder)
                {
                    ((AIWordOrder)body).Sentence.AddSlice(new Zone { IndexStart = 0, IndexEnd = 5 }, SliceType.AIWordOrderWordZone);
                    ((AIWordOrder)body).Sentence.AddSlice(new Zone { IndexStart = 7, IndexEnd = 10 }, SliceType.AIWordOrderWordZone);
                }
                // A text transformation tells for each of its sentences whether a new line follows it.
                if (body is AITextTransformation)
                    foreach (var sentence in ((AITextTransformation)body).Sentences)
                        ((AITextTransformation)body).NewLineSourceSentences.Add(false);
                // The words to sort of a words-and-functions text are grammatical-property zones valued with their category (1).
                if (body is AIGrammaticalNature)
                {
                    Sentence text = ((AIGrammaticalNature)body).Text;
                    foreach (int[] zone in new[] { new[] { 0, 5 }, new[] { text.Text.Length - 4, text.Text.Length - 1 } })
                    {
                        Zone word = new Zone { IndexStart = zone[0], IndexEnd = zone[1] };
                        word.Values.Add(1);
                        text.AddSlice(word, SliceType.GrammaticalProperty);
                    }
                }
                // The recognition variants: the right word's blank and spoken form, the media words' spoken forms, the word
                // order's words as recognized (the whole sentence, then its words, each a zone of "Sample <type> text").
                if (type == ActivityType.RightWordWithReco)
                {
                    ((AIRightWord)body).Sentence.AddSlice(new Zone { IndexStart = 0, IndexEnd = 5 }, SliceType.SENTENCE_WORD_ZONE);
                    ((AIRightWord)body).Sentence.AddSlice(new Transcription { Text = "sample", IndexStart = 0, IndexEnd = 5 }, SliceType.GLOBAL_TRANSCRIPTION);
                }
                // The words of a medium word association have distinct texts.
                if (body is AIMediumWordAssociation)
                    for (int i = 0; i < ((AIMediumWordAssociation)body).Words.Count; i++) ((AIMediumWordAssociation)body).Words[i].Text = "Sample " + type + " text" + (i + 1);
                if (type == ActivityType.MediumWordAssociationWithReco)
                    foreach (var word in ((AIMediumWordAssociation)body).Words)
                        foreach (SliceType slice in new[] { SliceType.Reconnaissance, SliceType.Transcription })
                            word.AddSlice(new Transcription { Text = "sample", IndexStart = 0, IndexEnd = 5 }, slice);
                if (type == ActivityType.WordOrderWithReco)
                {
                    int end = ((AIWordOrder)body).Sentence.Text.Length - 1;
                    foreach (int[] zone in new[] { new[] { 0, end }, new[] { 0, 5 }, new[] { 7, end - 5 }, new[] { end - 3, end } })
                        ((AIWordOrder)body).Sentence.AddSlice(new Transcription { Text = "word" + zone[0], IndexStart = zone[0], IndexEnd = zone[1] }, SliceType.RecoTranscription);
                }
                // The blanks of a fill-in-the-blanks sentence are grammatical-element zones of its text (value 0: not capitalized).
                if (body is AIFillInTheBlanks)
                {
                    foreach (var sentence in ((AIFillInTheBlanks)body).Sentences)
                    {
                        Zone blank = new Zone { IndexStart = 7, IndexEnd = 10 };
                        blank.Values.Add(0);
                        sentence.AddSlice(blank, SliceType.GrammaticalElement);
                    }
                }
                // A dialogue's answers tell the right ones (good answers) from the wrong ones (bad answers) by their text;
                // each sentence has its recognition transcription (one Reconnaissance slice), which the reco dialogues read.
                if (body is AIDialogue)
                {
                    foreach (DialogueQuestion question in ((AIDialogue)body).Questions)
                    {
                        for (int i = 0; i < question.GoodAnswers.Count; i++) foreach (Sentence locution in question.GoodAnswers[i].Locutions) locution.Text = "Right answer " + (i + 1);
                        for (int i = 0; i < question.BadAnswers.Count; i++) foreach (Sentence locution in question.BadAnswers[i].Locutions) locution.Text = "Wrong answer " + (i + 1);
                        List<Sentence> sentences = new List<Sentence> { question.ComputerQuestion };
                        foreach (DialogueAnswer answer in question.GoodAnswers.Concat(question.BadAnswers)) sentences.AddRange(answer.Locutions.Concat(new[] { answer.ComputerAnswer }));
                        foreach (Sentence sentence in sentences) sentence.AddSlice(new Transcription { Text = sentence.Text, IndexStart = 0, IndexEnd = sentence.Text.Length }, SliceType.Reconnaissance);
                    }
                }
                // The dialogue expression's question begins with a glossary verb ("dance", grammar category 50000): its help on
                // word links to the verb's conjugation.
                if (type == ActivityType.DialogueExpressionWithoutReco)
                {
                    GlossaryLink verb = new GlossaryLink { IndexStart = 0, IndexEnd = 5, WritingText = "Sample", NFWritingText = "dance", IdNF = 4, IdSound = 4 };
                    verb.GrammarCategories.Add(50000);
                    ((AIDialogue)body).Questions[0].ComputerQuestion.AddSlice(verb, SliceType.GlossaryLink);
                    ((AIDialogue)body).Questions[0].ComputerQuestion.AddSlice(verb, SliceType.Glossary);
                }
                // The mystery phrase's definition begins with a grammar link (the grammar point of the grammar-link activity,
                // sub-point 1), which the word help's grammar mode opens (the dialogue's question, rebuilt from its text, keeps none).
                if (body is AIMysteryPhrase)
                    ((AIMysteryPhrase)body).Definition.AddSlice(new Link { ActivityId = ActivityId(ActivityType.GrammarLink), ActivityType = ContentActivityType.GrammarInformative, SubActivityItemId = 1, IndexStart = 0, IndexEnd = 5 }, SliceType.Link);
                // The places of a map placement stand apart on the map (percent of its width and height).
                if (body is AIMapPlacement)
                {
                    for (int i = 0; i < ((AIMapPlacement)body).ItemPositions.Count; i++)
                    {
                        ((AIMapPlacement)body).ItemPositions[i].PosX = 25 + 45 * i;
                        ((AIMapPlacement)body).ItemPositions[i].PosY = 30 + 40 * i;
                    }
                }
                // The families of a words-and-themes activity are its boxes, told apart by their semantic family's id.
                if (body is AILexicalField)
                    for (int i = 0; i < ((AILexicalField)body).Families.Count; i++) ((AILexicalField)body).Families[i].SemanticFamily.Id = i + 1;
                // The replies of a free dialogue's objective patterns lie deeper than Fill goes: each gets its sentence.
                if (body is AIFreeDialog)
                {
                    foreach (FreeDialogueObjective objective in ((AIFreeDialog)body).Objectives)
                        foreach (FreeDialogueAnswer answer in objective.Patterns.Concat(objective.Questions.SelectMany(q => q.Patterns)).SelectMany(p => p.Answers))
                            foreach (FreeDialogueMessage message in answer.Answers.Where(m => m.Sentence == null))
                            {
                                message.Sentence = new Sentence();
                                Fill(message.Sentence, type.ToString(), 3);
                            }
                }
                // The dubbing plays over the video of its role-playing support.
                if (type == ActivityType.RolePlayingDubbing)
                    body.Links.Add(new Link { ActivityId = ActivityId(ActivityType.RolePlayingVideoSupport), ActivityType = ContentActivityType.RolePlayingVideoSupport });
                // The dictation links to the grammar point (sub-point 1) of the grammar-link activity: its reader takes WrittenExpected links for grammar links.
                if (type == ActivityType.Dictation)
                    body.Links.Add(new Link { ActivityId = ActivityId(ActivityType.GrammarLink), ActivityType = ContentActivityType.WrittenExpected, SubActivityItemId = 1 });
                Save(Path.Combine(ContentFolder(id), id + ".ai"), body);
                WriteMedia(id.Substring(0, 12));
                // The word pronunciation plays its glossary word's sound (medium id: the sound's, the neutral form's number).
                if (type == ActivityType.PronunciationWord)
                {
                    string sound = ((int)ContentMediumType.Sound).ToString("00");
                    File.WriteAllBytes(Path.Combine(_root, _media, "D" + id.Substring(0, 2), "C" + id.Substring(2, 6), "MEDIA", "R" + id.Substring(8, 4), sound, "Q01",
                        id.Substring(0, 12) + sound + "00" + id.Substring(12) + ".mp3"), SilentMp3());
                }
            }
            // Phonetic point named by the phoneme activity (Core.GetPhoneticPoint).
            AIPhoneticPoint point = new AIPhoneticPoint();
            Fill(point, "PhoneticPoint", 0);
            string pointId = Disc + Course + "0012" + "00000002";
            Save(Path.Combine(ContentFolder(pointId), pointId + ".ai"), point);
            // Grammar points of the grammar activities (their ids are grammar point ids, GrammarAccess).
            foreach (ActivityType type in new[] { ActivityType.GrammarLink, ActivityType.GrammarExplanation, ActivityType.KeyGrammarExplanations })
            {
                WriteGrammar(ActivityId(type));
            }
            WriteExportSounds(Disc + Course);
            WriteExportSounds(Disc + LibraryCourse);
            WriteReaderMedia(Disc + Course);
            WriteReaderMedia(Disc + LibraryCourse);
            // Maps and cultural themes of the course (CommonAccess reads them beside the activities).
            WriteMaps(ActivityId(ActivityType.Maps).Substring(0, 12));
            WriteCulturalThemes(Disc + Course + "1010");
        }

        /// <summary>Character 1 speaks every paragraph of the script, one word timed by two Codeset zones.</summary>
        private static void Cast(AIAudioVideo video, string label)
        {
            Character actor = new Character();
            Fill(actor, label, 1);
            actor.Information[CharacterInformation.Name] = "Sample " + label + " actor";
            video.Characters[1] = actor;
            foreach (Paragraph paragraph in video.Script)
            {
                paragraph.Text.AddSlice(new Transcription { Text = "word1", IndexStart = 0, IndexEnd = 5 }, SliceType.PhoneticTranscription);
                paragraph.Text.AddSlice(new Zone { Values = { 0, 0 } }, SliceType.Codeset);
                paragraph.Text.AddSlice(new Zone { Values = { 0, 1000 } }, SliceType.Codeset);
            }
        }

        /// <summary>
        /// Fills a content object with placeholder values: strings, numbers, one medium, two items in
        /// each collection and a translation per interface language, down to a few levels.
        /// </summary>
        public static void Fill(object target, string label, int depth)
        {
            foreach (PropertyInfo p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // No links: a link names another activity, and placeholder ids would lead nowhere.
                if (p.GetIndexParameters().Length > 0 || p.Name == "Links") continue;
                Type t = p.PropertyType;
                object value = p.CanRead ? p.GetValue(target, null) : null;
                // A sound's curves: basic curve, wave curve and the defile duration, split by '|' (the pronunciation controls).
                if (t == typeof(string) && p.CanWrite && p.Name == "CurvesData") p.SetValue(target, SampleCurves, null);
                else if (t == typeof(string) && p.CanWrite) p.SetValue(target, "Sample " + label + " " + p.Name.ToLowerInvariant(), null);
                else if (t == typeof(int) && p.CanWrite) p.SetValue(target, 1, null);
                else if (t == typeof(bool) && p.CanWrite) p.SetValue(target, true, null);
                else if (t == typeof(Hashtable) && value != null && p.Name == "Translations")
                {
                    foreach (string lang in Languages)
                    {
                        TranslationCollection tc = new TranslationCollection();
                        tc.Translations.Add("(" + lang + ") " + label);
                        ((Hashtable)value)[lang] = tc;
                    }
                }
                else if (t == typeof(Medium))
                {
                    Medium m = (Medium)value ?? new Medium();
                    m.Id = 1;
                    m.TypeOfMedium = ContentMediumType.Sound;
                    if (p.CanWrite) p.SetValue(target, m, null);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Collection<>) && depth < 4)
                {
                    if (value == null && p.CanWrite) { value = Activator.CreateInstance(t); p.SetValue(target, value, null); }
                    if (value == null) continue;
                    Type item = t.GetGenericArguments()[0];
                    IList list = (IList)value;
                    for (int i = 0; i < 2; i++)
                    {
                        if (item == typeof(string)) list.Add("word" + (i + 1));
                        else if (item == typeof(int)) list.Add(i + 1);
                        else if (item == typeof(char)) list.Add((char)('A' + i));
                        else if (item.IsClass && item.GetConstructor(Type.EmptyTypes) != null && item.Namespace != null && item.Namespace.StartsWith("Selvivik.", StringComparison.Ordinal))
                        {
                            object o = Activator.CreateInstance(item);
                            Fill(o, label, depth + 1);
                            list.Add(o);
                        }
                    }
                }
                else if (t.IsClass && t.Namespace != null && t.Namespace.StartsWith("Selvivik.EditorialContent", StringComparison.Ordinal) && depth < 4
                         && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    if (value == null && p.CanWrite) { value = Activator.CreateInstance(t); p.SetValue(target, value, null); }
                    if (value != null) Fill(value, label, depth + 1);
                }
            }
        }

        /// <summary>Placeholder media of one activity, under the names MediumHandler builds for medium id 1.</summary>
        private static void WriteMedia(string id12)
        {
            // mediumType (content MediumType) / subtype / extension: sound mp3+snf, picture jpg, video flv (FLVVP6SNF=1, FLVVP6WAV=2)
            var media = new[]
            {
                new object[] { ContentMediumType.Sound, 0, "mp3" }, new object[] { ContentMediumType.Sound, 0, "snf" },
                new object[] { ContentMediumType.Picture, 0, "jpg" }, new object[] { ContentMediumType.Image, 0, "jpg" },
                new object[] { ContentMediumType.Video, 1, "flv" }, new object[] { ContentMediumType.Video, 2, "flv" },
                new object[] { ContentMediumType.Sound, 0, "ogg" },
            };
            foreach (object[] m in media)
            {
                string type = ((int)m[0]).ToString("00");
                string ext = (string)m[2];
                // The audio export reads the Ogg sounds at its own quality folder (MediumFile.MediumQuality: Q50).
                string dir = Path.Combine(_root, _media, "D" + id12.Substring(0, 2), "C" + id12.Substring(2, 6), "MEDIA", "R" + id12.Substring(8, 4), type, ext == "ogg" ? "Q50" : "Q01");
                Directory.CreateDirectory(dir);
                byte[] data = ext == "jpg" ? Jpeg : ext == "flv" ? Flv() : ext == "ogg" ? SilentOgg : SilentMp3();
                File.WriteAllBytes(Path.Combine(dir, id12 + type + ((int)m[1]).ToString("00") + "00000001." + ext), data);
            }
        }

        /// <summary>
        /// The media that the readers name under another content activity type than the activity's own code
        /// (Core.GetMediumIdForPresentation: content activity type, content medium type, medium ids 1 to 9, those of the glossary's
        /// sounds), with the extension the pages ask for (MediumUtility: jpg pictures, flv videos of both subtypes, png maps
        /// and pictures).
        /// </summary>
        private static void WriteReaderMedia(string id8)
        {
            var media = new[]
            {
                ContentActivityType.Patchwork + ":Picture:jpg", ContentActivityType.Dictation + ":Audio:mp3", ContentActivityType.FreeDialog + ":Picture:png",
                ContentActivityType.VideoSupport + ":AudioVideo:flv", ContentActivityType.RolePlayingVideoSupport + ":Image:jpg",
                ContentActivityType.RolePlayingVideoSupport + ":Video:flv", ContentActivityType.MapPlacement + ":Background:png", ContentActivityType.CulturalCards + ":NormalImage:jpg",
                ContentActivityType.Glossary + ":Audio:mp3",
                // The grammar explanation's and grammar link's picture (png) and the medium word association's word picture, whose placeholder is a Sound (jpg).
                ContentActivityType.GrammarExplanation + ":Image:png", ContentActivityType.GrammarLink + ":Image:png", ContentActivityType.MediumWordAssociation + ":Sound:jpg",
                // the word help's sound of a glossary word (its listen item)
                ContentActivityType.WordBuilderContent + ":Sound:mp3",
                // the writing's picture (WritingSubActivityControl's image holder)
                ContentActivityType.Writing + ":Image:jpg",
            };
            foreach (string medium in media)
            {
                string[] parts = medium.Split(':');
                string type = ((int)Enum.Parse(typeof(ContentActivityType), parts[0])).ToString("0000");
                string mediumType = ((int)Enum.Parse(typeof(ContentMediumType), parts[1])).ToString("00");
                string dir = Path.Combine(_root, _media, "D" + id8.Substring(0, 2), "C" + id8.Substring(2, 6), "MEDIA", "R" + type, mediumType, "Q01");
                Directory.CreateDirectory(dir);
                byte[] data = parts[2] == "jpg" ? Jpeg : parts[2] == "png" ? Png : parts[2] == "flv" ? Flv() : SilentMp3();
                foreach (string subtype in parts[2] == "flv" ? new[] { "01", "02" } : new[] { "00" })
                    for (int id = 1; id <= GlossaryWords.Length; id++)
                        File.WriteAllBytes(Path.Combine(dir, id8 + type + mediumType + subtype + id.ToString("00000000") + "." + parts[2]), data);
            }
        }

        // A 1x1 white PNG.
        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

        /// <summary>
        /// The Ogg sounds the audio export reads (MediumFile.GetMediumPath) under the medium ids the readers build
        /// (Core.GetMediumIdForPresentation: content activity type and medium type of each sound, medium ids 1 to 4).
        /// </summary>
        private static void WriteExportSounds(string id8)
        {
            var sounds = new[]
            {
                ContentActivityType.AIWordOrder + ":Sound", ContentActivityType.Dialogue + ":Video", ContentActivityType.DialogueComprehensionWithoutReco + ":Video",
                ContentActivityType.Dictation + ":Audio", ContentActivityType.FreeDialog + ":Video", ContentActivityType.Glossary + ":Audio",
                ContentActivityType.GlossaryEntries + ":PrimaryWAV", ContentActivityType.GlossaryPicture + ":Sound", ContentActivityType.InteractiveScript + ":Sound",
                ContentActivityType.LearningWordPronunciation + ":Sound", ContentActivityType.PhonosimilarListeningDiscrimination + ":Video",
                ContentActivityType.Reception + ":Audio", ContentActivityType.RolePlayingVideoSupport + ":Video", ContentActivityType.VideoSupport + ":AudioVideo",
                ContentActivityType.WordBuilderContent + ":Sound",
            };
            foreach (string sound in sounds)
            {
                string[] parts = sound.Split(':');
                string type = ((int)Enum.Parse(typeof(ContentActivityType), parts[0])).ToString("0000");
                string medium = ((int)Enum.Parse(typeof(ContentMediumType), parts[1])).ToString("00");
                string dir = Path.Combine(_root, _media, "D" + id8.Substring(0, 2), "C" + id8.Substring(2, 6), "MEDIA", "R" + type, medium, "Q50");
                Directory.CreateDirectory(dir);
                for (int id = 1; id <= 4; id++)
                {
                    File.WriteAllBytes(Path.Combine(dir, id8 + type + medium + "00" + id.ToString("00000000") + ".ogg"), SilentOgg);
                }
            }
        }

        public static byte[] SilentMp3()
        {
            // 10 MPEG-1 Layer III frames, 128 kbit/s, 44.1 kHz, all side info zero: about 0.26 s of silence.
            byte[] frames = new byte[417 * 10];
            for (int i = 0; i < 10; i++)
            {
                frames[i * 417] = 0xFF; frames[i * 417 + 1] = 0xFB; frames[i * 417 + 2] = 0x90; frames[i * 417 + 3] = 0x00;
            }
            return frames;
        }

        // Ogg Vorbis, mono, 8 kHz, 0.25 s of silence (SilentWav encoded by libvorbisenc at VBR quality 0.5).
        private static readonly byte[] SilentOgg = Convert.FromBase64String(
            "T2dnUwACAAAAAAAAAABd/KRlAAAAAJanQaABHgF2b3JiaXMAAAAAAUAfAAAAAAAAYG0AAAAAAACZAU9nZ1MAAAAAAAAAAAAAXfykZQEAAADFkrAQC0T/////" +
            "//////+1A3ZvcmJpczQAAABYaXBoLk9yZyBsaWJWb3JiaXMgSSAyMDIwMDcwNCAoUmVkdWNpbmcgRW52aXJvbm1lbnQpAAAAAAEFdm9yYmlzEkJDVgEAAAEA" +
            "DFIUISUZU0pjCJVSUikFHWNQW0cdY9Q5RiFkEFOISRmle08qlVhKyBFSWClFHVNMU0mVUpYpRR1jFFNIIVPWMWWhcxRLhkkJJWxNrnQWS+iZY5YxRh1jzlpK" +
            "nWPWMUUdY1JSSaFzGDpmJWQUOkbF6GJ8MDqVokIovsfeUukthYpbir3XGlPrLYQYS2nBCGFz7bXV3EpqxRhjjDHGxeJTKILQkFUAAAEAAEAEAUJDVgEACgAA" +
            "wlAMRVGA0JBVAEAGAIAAFEVxFMdxHEeSJMsCQkNWAQBAAAACAAAojuEokiNJkmRZlmVZlqZ5lqi5qi/7ri7rru3qug6EhqwEAMgAABiGIYfeScyQU5BJJilV" +
            "zDkIofUOOeUUZNJSxphijFHOkFMMMQUxhtAphRDUTjmlDCIIQ0idZM4gSz3o4GLnOBAasiIAiAIAAIxBjCHGkHMMSgYhco5JyCBEzjkpnZRMSiittJZJCS2V" +
            "1iLnnJROSialtBZSy6SU1kIrBQAABDgAAARYCIWGrAgAogAAEIOQUkgpxJRiTjGHlFKOKceQUsw5xZhyjDHoIFTMMcgchEgpxRhzTjnmIGQMKuYchAwyAQAA" +
            "AQ4AAAEWQqEhKwKAOAEAgyRpmqVpomhpmih6pqiqoiiqquV5pumZpqp6oqmqpqq6rqmqrmx5nml6pqiqnimqqqmqrmuqquuKqmrLpqvatumqtuzKsm67sqzb" +
            "nqrKtqm6sm6qrm27smzrrizbuuR5quqZput6pum6quvasuq6su2ZpuuKqivbpuvKsuvKtq3Ksq5rpum6oqvarqm6su3Krm27sqz7puvqturKuq7Ksu7btq77" +
            "sq0Lu+i6tq7Krq6rsqzrsi3rtmzbQsnzVNUzTdf1TNN1Vde1bdV1bVszTdc1XVeWRdV1ZdWVdV11ZVv3TNN1TVeVZdNVZVmVZd12ZVeXRde1bVWWfV11ZV+X" +
            "bd33ZVnXfdN1dVuVZdtXZVn3ZV33hVm3fd1TVVs3XVfXTdfVfVvXfWG2bd8XXVfXVdnWhVWWdd/WfWWYdZ0wuq6uq7bs66os676u68Yw67owrLpt/K6tC8Or" +
            "68ax676u3L6Patu+8Oq2Mby6bhy7sBu/7fvGsamqbZuuq+umK+u6bOu+b+u6cYyuq+uqLPu66sq+b+u68Ou+Lwyj6+q6Ksu6sNqyr8u6Lgy7rhvDatvC7tq6" +
            "cMyyLgy37yvHrwtD1baF4dV1o6vbxm8Lw9I3dr4AAIABBwCAABPKQKEhKwKAOAEABiEIFWMQKsYghBBSCiGkVDEGIWMOSsYclBBKSSGU0irGIGSOScgckxBK" +
            "aKmU0EoopaVQSkuhlNZSai2m1FoMobQUSmmtlNJaaim21FJsFWMQMuekZI5JKKW0VkppKXNMSsagpA5CKqWk0kpJrWXOScmgo9I5SKmk0lJJqbVQSmuhlNZK" +
            "SrGl0kptrcUaSmktpNJaSam11FJtrbVaI8YgZIxByZyTUkpJqZTSWuaclA46KpmDkkopqZWSUqyYk9JBKCWDjEpJpbWSSiuhlNZKSrGFUlprrdWYUks1lJJa" +
            "SanFUEprrbUaUys1hVBSC6W0FkpprbVWa2ottlBCa6GkFksqMbUWY22txRhKaa2kElspqcUWW42ttVhTSzWWkmJsrdXYSi051lprSi3W0lKMrbWYW0y5xVhr" +
            "DSW0FkpprZTSWkqtxdZaraGU1koqsZWSWmyt1dhajDWU0mIpKbWQSmyttVhbbDWmlmJssdVYUosxxlhzS7XVlFqLrbVYSys1xhhrbjXlUgAAwIADAECACWWg" +
            "0JCVAEAUAABgDGOMQWgUcsw5KY1SzjknJXMOQggpZc5BCCGlzjkIpbTUOQehlJRCKSmlFFsoJaXWWiwAAKDAAQAgwAZNicUBCg1ZCQBEAQAgxijFGITGIKUY" +
            "g9AYoxRjECqlGHMOQqUUY85ByBhzzkEpGWPOQSclhBBCKaWEEEIopZQCAAAKHAAAAmzQlFgcoNCQFQFAFAAAYAxiDDGGIHRSOikRhExKJ6WREloLKWWWSool" +
            "xsxaia3E2EgJrYXWMmslxtJiRq3EWGIqAADswAEA7MBCKDRkJQCQBwBAGKMUY845ZxBizDkIITQIMeYchBAqxpxzDkIIFWPOOQchhM455yCEEELnnHMQQgih" +
            "gxBCCKWU0kEIIYRSSukghBBCKaV0EEIIoZRSCgAAKnAAAAiwUWRzgpGgQkNWAgB5AACAMUo5JyWlRinGIKQUW6MUYxBSaq1iDEJKrcVYMQYhpdZi7CCk1FqM" +
            "tXYQUmotxlpDSq3FWGvOIaXWYqw119RajLXm3HtqLcZac865AADcBQcAsAMbRTYnGAkqNGQlAJAHAEAgpBRjjDmHlGKMMeecQ0oxxphzzinGGHPOOecUY4w5" +
            "55xzjDHnnHPOOcaYc84555xzzjnnoIOQOeecc9BB6JxzzjkIIXTOOecchBAKAAAqcAAACLBRZHOCkaBCQ1YCAOEAAIAxlFJKKaWUUkqoo5RSSimllFICIaWU" +
            "UkoppZRSSimllFJKKaWUUkoppZRSSimllFJKKaWUUkoppZRSSimllFJKKaWUUkoppZRSSimllFJKKaWUUkoppZRSSimllFJKKaWUUkoppZRSSimllFJKKaWU" +
            "UkoppZRSSimllFJKKZVSSimllFJKKaWUUkoppQAg3woHAP8HG2dYSTorHA0uNGQlABAOAAAYwxiEjDknJaWGMQildE5KSSU1jEEopXMSUkopg9BaaqWk0lJK" +
            "GYSUYgshlZRaCqW0VmspqbWUUigpxRpLSqml1jLnJKSSWkuttpg5B6Wk1lpqrcUQQkqxtdZSa7F1UlJJrbXWWm0tpJRaay3G1mJsJaWWWmupxdZaTKm1FltL" +
            "LcbWYkutxdhiizHGGgsA4G5wAIBIsHGGlaSzwtHgQkNWAgAhAQAEMko555yDEEIIIVKKMeeggxBCCCFESjHmnIMQQgghhIwx5yCEEEIIoZSQMeYchBBCCCGE" +
            "UjrnIIRQSgmllFJK5xyEEEIIpZRSSgkhhBBCKKWUUkopIYQQSimllFJKKSWEEEIopZRSSimlhBBCKKWUUkoppZQQQiillFJKKaWUEkIIoZRSSimllFJCCKWU" +
            "UkoppZRSSighhFJKKaWUUkoJJZRSSimllFJKKSGUUkoppZRSSimlAACAAwcAgAAj6CSjyiJsNOHCAxAAAAACAAJMAIEBgoJRCAKEEQgAAAAAAAgA+AAASAqA" +
            "iIho5gwOEBIUFhgaHB4gIiQAAAAAAAAAAAAAAAAET2dnUwAE0AcAAAAAAABd/KRlAgAAACd7G3wJAQEBAQEBAQEBAAAAAAAAAAAA");

        public static byte[] Flv()
        {
            // FLV header (version 1, audio+video flags, header size 9) and the first PreviousTagSize: a video with no tags.
            return new byte[] { 0x46, 0x4C, 0x56, 0x01, 0x05, 0, 0, 0, 9, 0, 0, 0, 0 };
        }

        public static byte[] SilentWav()
        {
            // PCM, mono, 8 kHz, 16 bit, 0.25 s of silence.
            int dataSize = 4000;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + dataSize); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write(dataSize); w.Write(new byte[dataSize]);
            return ms.ToArray();
        }

        private static void WriteGrammar(string pointId)
        {
            string folder = ContentFolder(pointId.Substring(0, 12));
            string partId = pointId.Substring(0, 12) + "00009001";
            GrammarList points = new GrammarList();
            GrammarPoint point = new GrammarPoint();
            foreach (string lang in Languages) point.AddGrammarTitle(lang, "(" + lang + ") Sample grammar point");
            point.AddGrammarPart(partId);
            points.AddGrammarPoint(pointId, point);
            // the grammar explanation lists a sub-point's point under the sub-point id's first 16 characters and "0000"
            // (GrammarExplanation.GetGrammarPointsFiltered): the point stands under that id too
            points.AddGrammarPoint(pointId.Substring(0, 16) + "0000", point);
            GrammarSubPointList subPoints = new GrammarSubPointList();
            GrammarSubPoint subPoint = new GrammarSubPoint();
            foreach (string lang in Languages) subPoint.AddGrammarSubPointTitle(lang, "(" + lang + ") Sample grammar rule");
            subPoint.AddGrammarPartListId(partId);
            subPoint.LevelId = 1;
            subPoint.CategoryId = 1010000;
            subPoints.AddGrammarSubPoint(pointId.Substring(0, 16) + "0100", subPoint);
            GrammarPartList parts = new GrammarPartList();
            GrammarPart part = new GrammarPart();
            GrammarPartMedium medium = new GrammarPartMedium();
            medium.MediumId = 1;
            medium.AddGrammarSubPointId(pointId.Substring(0, 16) + "0100");
            foreach (string lang in Languages) part.AddMedia(lang, new Collection<GrammarPartMedium> { medium });
            parts.AddGrammarPart(partId, part);
            Save(Path.Combine(folder, "GrammarPoints.di"), points);
            Save(Path.Combine(folder, "GrammarSubPoints.di"), subPoints);
            Save(Path.Combine(folder, "GrammarParts.di"), parts);
            WriteMedia(pointId.Substring(0, 12));
        }

        private static void WriteMaps(string folderId)
        {
            Maps maps = new Maps();
            Map map = new Map();
            Fill(map, "map", 1);
            map.ActivityId = ActivityId(ActivityType.Map);
            maps.MapList.Add(map);
            Save(Path.Combine(ContentFolder(folderId), "Maps.di"), maps);
        }

        private static void WriteCulturalThemes(string folderId)
        {
            CulturalThemes themes = new CulturalThemes();
            Theme theme = new Theme();
            theme.Id = 1;
            theme.LanId = LanNumber("STR_SAMPLE_CULTURAL_THEME");
            foreach (ActivityType type in new[] { ActivityType.CulturalCard, ActivityType.CulturalCards })
            {
                CulturalCard card = new CulturalCard();
                Fill(card, "cultural card", 1);
                card.ActivityId = ActivityId(type);
                theme.CulturalCards.Add(card);
            }
            themes.Themes[theme.Id] = theme;
            Save(Path.Combine(ContentFolder(folderId), "CulturalThemes.di"), themes);
        }

        /// <summary>Library: glossary, grammar, maps, cultural themes and the common indexes.</summary>
        private static void WriteLibrary()
        {
            // Glossary (GlossaryAccess / GlossaryLoader): neutral forms, by letter, by level; sounds and
            // translations packed in glossary.acc at the offsets the neutral forms give.
            string folder = ContentFolder(GlossaryFolder);
            NeutralFormList list = new NeutralFormList();
            SortedNFByLetter byLetter = new SortedNFByLetter();
            SortedNFByLevel byLevel = new SortedNFByLevel();
            string[] words = GlossaryWords;
            using (MemoryStream acc = new MemoryStream())
            {
                for (int i = 0; i < words.Length; i++)
                {
                    NeutralForm nf = new NeutralForm();
                    nf.Id = i + 1;
                    nf.Writing = words[i];
                    nf.IdLevel = GlossaryLevels[i];
                    nf.IdSound = i + 1;
                    // the conjugation library lists the verbs of a level: grammar categories 50000-59999
                    nf.IdGrammarCategories.Add(i >= 3 ? 50000 : 1);
                    nf.IdSemanticFamilies.Add(270512);
                    Sound sound = new Sound();
                    sound.Id = nf.IdSound;
                    sound.Transcriptions["en-GB"] = words[i];
                    sound.Transcriptions[Selvivik.EditorialContent.Exploitation.Enumerations.TranscriptionType.Transcription] = words[i];
                    sound.CurvesData = SampleCurves;
                    nf.SoundBegin = (int)acc.Position;
                    new BinaryFormatter().Serialize(acc, sound);
                    nf.SoundSize = (int)acc.Position - nf.SoundBegin;
                    TranslationDictionary translations = new TranslationDictionary();
                    foreach (string lang in Languages) translations.Translations[lang] = new Collection<string> { "(" + lang + ") " + words[i] };
                    nf.TranslationBegin = (int)acc.Position;
                    new BinaryFormatter().Serialize(acc, translations);
                    nf.TranslationSize = (int)acc.Position - nf.TranslationBegin;
                    list.NeutralFormCollection[nf.Id] = nf;
                    list.ReversedList[nf.IdSound] = nf.Id;
                    AddByLetter(byLetter, words[i], nf.Id);
                    for (int level = 0; level < 7; level++)
                    {
                        if (!byLevel.SortedNeutralFormByLevel.ContainsKey(level)) byLevel.SortedNeutralFormByLevel[level] = new SortedNFByLetter();
                        if (level == 0 || level == nf.IdLevel) AddByLetter((SortedNFByLetter)byLevel.SortedNeutralFormByLevel[level], words[i], nf.Id);
                    }
                }
                File.WriteAllBytes(Path.Combine(folder, "glossary.acc"), acc.ToArray());
            }
            Save(Path.Combine(folder, "Glossary.di"), list);
            Save(Path.Combine(folder, "Letters.di"), byLetter);
            Save(Path.Combine(folder, "Levels.di"), byLevel);
            WriteMedia(GlossaryFolder);

            // Grammar library, atlas and cultural cards of the library.
            WriteGrammar(GrammarFolder + "00000001");
            WriteMaps(MapsFolder);
            WriteCulturalThemes(CulturalFolder);

            // Common indexes (Content\Common\), their titles are lan numbers of global.xml.
            string common = Path.Combine(_root, "Content", "Common");
            GrammarCategories categories = new GrammarCategories();
            GrammarCategory category = new GrammarCategory();
            foreach (string lang in Languages) category.Abbreviations[lang] = "n.";
            categories.Categories[1] = category;
            GrammarCategory verb = new GrammarCategory();
            foreach (string lang in Languages) verb.Abbreviations[lang] = "v.";
            categories.Categories[50000] = verb;
            Save(Path.Combine(common, "GrammarCategories.di"), categories);
            GrammarPointCategories pointCategories = new GrammarPointCategories();
            // GrammarExplanation: ids that are multiples of 1000000 are categories, the others their subcategories.
            pointCategories.Categories[1000000] = LanNumber("STR_SAMPLE_GRAMMAR_CATEGORY");
            pointCategories.Categories[1010000] = LanNumber("STR_SAMPLE_GRAMMAR_SUBCATEGORY");
            Save(Path.Combine(common, "GrammarPointCategories.di"), pointCategories);
            // One branch of the three-level family tree (big family 270000 > 270500 > 270512).
            SemanticFamilies families = new SemanticFamilies();
            foreach (int id in new[] { 270000, 270500, 270512 })
            {
                families.Families[id] = new SemanticFamily { Id = id, IdLan = LanNumber("STR_SAMPLE_SEMANTIC_FAMILY") };
            }
            Save(Path.Combine(common, "Semantic.di"), families);
            Tenses tenses = new Tenses();
            tenses.Table[1] = LanNumber("STR_SAMPLE_TENSE");
            Save(Path.Combine(common, "Tenses.di"), tenses);
            Natures natures = new Natures();
            natures.Table[1] = LanNumber("STR_SAMPLE_NATURE");
            Save(Path.Combine(common, "Natures.di"), natures);
            Functions functions = new Functions();
            functions.AddFunction(1, LanNumber("STR_SAMPLE_FUNCTION"));
            Save(Path.Combine(common, "Functions.di"), functions);
        }

        private static void AddByLetter(SortedNFByLetter byLetter, string word, int id)
        {
            char letter = char.ToUpperInvariant(word[0]);
            if (!byLetter.SortedNeutralFormByLetter.ContainsKey(letter)) byLetter.SortedNeutralFormByLetter[letter] = new Collection<int>();
            ((Collection<int>)byLetter.SortedNeutralFormByLetter[letter]).Add(id);
        }

        // ---- database rows ---------------------------------------------------------------------

        private static string SqlLiteral(object v)
        {
            if (v == null) return "NULL";
            if (v is int || v is long) return v.ToString();
            return "'" + v.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        private static void Insert(string table, string columns, params object[] values)
        {
            Sql.AppendLine("INSERT INTO " + table + " (" + columns + ") VALUES (" + string.Join(", ", values.Select(SqlLiteral)) + ");");
        }

        /// <summary>
        /// A p_localized_strings id with one placeholder text per interface language, all in one translation set:
        /// DaLocalizedString groups the rows of an id by localized_order (from 0, as AddLocalizedText writes them).
        /// </summary>
        private static string Text(string text)
        {
            string id = "SAMPLE_LS" + (++_stringCounter).ToString("0000");
            for (int i = 0; i < Languages.Length; i++)
            {
                Insert("p_localized_strings", "localized_stringID, localized_order, languageID, string_value", id, 0, Languages[i], "(" + Languages[i] + ") " + text);
            }
            return id;
        }

        /// <summary>
        /// The behaviour names (BusinessActivityBehaviorType, PresentationActivityBehaviorType) that the business object of
        /// an activity type expects: the static constructor of each BoActivity class fills them with its TypeOfActivity.
        /// </summary>
        private static IEnumerable<string> CellBehaviours(ActivityType type)
        {
            // one verb's conjugation is shown by the conjugated verbs' business object (BpConjugatedVerb)
            type = type == ActivityType.ConjugatedVerb ? ActivityType.ConjugatedVerbs : type;
            foreach (Type boType in typeof(Selvivik.TellMeMore.BusinessObjects.Activities.BoActivityDialogueExpressionWithoutReco).Assembly.GetTypes())
            {
                Type generic = boType;
                while (generic != null && !(generic.IsGenericType && generic.GetGenericTypeDefinition().Name == "BoActivity`2"))
                {
                    generic = generic.BaseType;
                }
                if (generic == null || boType.IsAbstract || boType.ContainsGenericParameters)
                {
                    continue;
                }
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(boType.TypeHandle);
                if ((ActivityType)generic.GetProperty("TypeOfActivity").GetValue(null) == type)
                {
                    return ((IEnumerable)generic.GetProperty("ExpectedBusinessBehaviors").GetValue(null)).Cast<object>()
                        .Concat(((IEnumerable)generic.GetProperty("ExpectedPresentationBehaviors").GetValue(null)).Cast<object>())
                        .Select(b => b.ToString()).ToList();
                }
            }
            return new string[0];
        }

        private static void WriteCourseStructure()
        {
            Sql.AppendLine("-- levels");
            Insert("p_levels_lists", "level_listID, default_list, localized_stringID", LevelListId, 1, Text("Sample level list"));
            for (int i = 0; i < Levels.Length; i++)
            {
                string title = Text("Level " + Levels[i]);
                Insert("p_learning_levels", "learning_levelID, localized_stringID, description_localized_stringID", Levels[i], title, Text("Level " + Levels[i] + " description"));
                Insert("j_learning_levels_lists", "learning_level_listID, learning_levelID, level_listID, row_order, localized_stringID", LevelListId + "_" + Levels[i], Levels[i], LevelListId, i + 1, title);
            }

            Sql.AppendLine("-- learning path: two sequences, one cell per activity (nested-set tree under the root)");
            Insert("t_sequence_collections", "sequence_collectionID, author, description_localized_stringID, disciplineID, european_levelID, creation_date",
                LearningPathId, "Sample", Text("Sample learning path"), DisciplineId, "A1", "2024-01-01 00:00:00");
            Insert("j_sequence_collections_levels", "sequence_collectionID, learning_levelID", LearningPathId, Levels[0]);
            var items = new List<object[]>(); // course_itemID, parent, type, itemID, title, tag, left, right
            int counter = 1;
            object[] root = { "ROOT_OF_COURSE_ITEMS", null, 0, "ROOT_OF_COURSE_ITEMS", null, 0, counter++, 0 };
            object[] path = { "CI_" + LearningPathId, root[0], 1, LearningPathId, Text("Sample learning path"), 0, counter++, 0 };
            items.Add(root); items.Add(path);
            for (int seq = 1; seq <= 2; seq++)
            {
                string sequenceId = "SEQ000" + seq;
                Insert("t_sequences", "sequenceID, author, creation_date, european_levelID, overview_context_localized_stringID, context_localized_stringID, context_related_functions_localized_stringID, languageID, audio_export, pda_export, mediumID",
                    sequenceId, "Sample", "2024-01-01 00:00:00", "A1", Text("Sequence " + seq + " overview"), Text("Sequence " + seq + " context"), Text("Sequence " + seq + " functions"), "en-GB", 1, 1, null);
                object[] sequence = { "CI_" + sequenceId, path[0], 2, sequenceId, Text("Sample sequence " + seq), 3, counter++, 0 };
                items.Add(sequence);
                List<object[]> rows = Activities.Where(r => (int)r[2] == seq).ToList();
                // SEQ0002's own types have no sound the audio export takes (BoExportAudio): it holds SEQ0001's dictation
                // too, in a cell of its own (CELL2020) before its last cell
                if (seq == 2) rows.Insert(rows.Count - 1, new object[] { ActivityType.Dictation, typeof(AIDictation), 0, WorkshopType.Writing });
                foreach (object[] row in rows)
                {
                    ActivityType type = (ActivityType)row[0];
                    string cellId = (int)row[2] == 0 ? "CELL2020" : "CELL" + ((int)type).ToString("0000");
                    string activityId = ActivityId(type);
                    if ((int)row[2] != 0) Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", activityId, type.ToString(), 1);
                    // A grammar link, the free mode's glossary and one verb's conjugation need parameters that only a link (or
                    // free mode) hands them (BoActivityGrammarLink, BoActivityFreeModeGlossary, the verb of the link's owner;
                    // BoNavigationGuided gives a cell none): no cell of the path.
                    if (type == ActivityType.GrammarLink || type == ActivityType.FreeModeGlossary || type == ActivityType.ConjugatedVerb) continue;
                    Insert("t_cells", "cellID, activity_typeID, duration, is_support", cellId, type.ToString(), 300, 0);
                    Insert("j_cell_activities", "cellID, ref_activityID, activity_name_localized_stringID, activity_index, activity_items_count", cellId, activityId, null, 0, 1);
                    Insert("j_cell_subactivities", "cellID, activityID, ref_subactivityID", cellId, activityId, "0");
                    // The cell's behaviours: those its activity's business object expects (BoActivity checks them).
                    foreach (string behaviour in CellBehaviours(type))
                    {
                        Insert("j_cell_activity_behaviours", "activity_behaviourID, cellID, behaviour_value", behaviour, cellId, 1);
                    }
                    items.Add(new object[] { "CI_" + cellId, sequence[0], 4, cellId, Text("Sample " + type), 0, counter++, counter++ });
                }
                sequence[7] = counter++;
            }
            path[7] = counter++;
            Sql.AppendLine("-- level 2's learning path: one sequence, one cell holding the words grid of SEQ0002's last cell (the guided path's next level)");
            Insert("t_sequence_collections", "sequence_collectionID, author, description_localized_stringID, disciplineID, european_levelID, creation_date",
                "LP0002", "Sample", Text("Sample learning path 2"), DisciplineId, "A2", "2024-01-01 00:00:00");
            Insert("j_sequence_collections_levels", "sequence_collectionID, learning_levelID", "LP0002", Levels[1]);
            Insert("t_sequences", "sequenceID, author, creation_date, european_levelID, overview_context_localized_stringID, context_localized_stringID, context_related_functions_localized_stringID, languageID, audio_export, pda_export, mediumID",
                "SEQ0003", "Sample", "2024-01-01 00:00:00", "A2", Text("Sequence 3 overview"), Text("Sequence 3 context"), Text("Sequence 3 functions"), "en-GB", 1, 1, null);
            Insert("t_cells", "cellID, activity_typeID, duration, is_support", "CELL2050", ActivityType.MixedWordsText.ToString(), 300, 0);
            Insert("j_cell_activities", "cellID, ref_activityID, activity_name_localized_stringID, activity_index, activity_items_count", "CELL2050", ActivityId(ActivityType.MixedWordsText), null, 0, 1);
            Insert("j_cell_subactivities", "cellID, activityID, ref_subactivityID", "CELL2050", ActivityId(ActivityType.MixedWordsText), "0");
            foreach (string behaviour in CellBehaviours(ActivityType.MixedWordsText))
            {
                Insert("j_cell_activity_behaviours", "activity_behaviourID, cellID, behaviour_value", behaviour, "CELL2050", 1);
            }
            items.Add(new object[] { "CI_LP0002", root[0], 1, "LP0002", Text("Sample learning path 2"), 0, counter++, counter + 4 });
            items.Add(new object[] { "CI_SEQ0003", "CI_LP0002", 2, "SEQ0003", Text("Sample sequence 3"), 3, counter++, counter + 2 });
            items.Add(new object[] { "CI_CELL2050", "CI_SEQ0003", 4, "CELL2050", Text("Sample " + ActivityType.MixedWordsText), 0, counter++, counter++ });
            counter += 2;
            root[7] = counter++;
            foreach (object[] i in items)
            {
                Insert("t_course_items", "course_itemID, parent_course_itemID, course_item_typeID, is_localized, itemID, left_side, right_side, title_localized_stringID, tag",
                    i[0], i[1], i[2], i[4] == null ? 0 : 1, i[3], i[6], i[7], i[4], i[5]);
            }

            Sql.AppendLine("-- the library activities (ContentReaderFactory's ids: discipline, library centre, content) that library and free mode track");
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", GrammarFolder + "00000000", ActivityType.GrammarExplanation.ToString(), 1);
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", Disc + LibraryCourse + "000000000000", ActivityType.ConjugatedVerbs.ToString(), 1);
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", GlossaryFolder + "00000000" + (int)ActivityType.Glossary, ActivityType.Glossary.ToString(), 1);
            // the glossary free mode reads (ContentReaderFactory.GetFreeModeGlossaryActivityId)
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", GlossaryFolder + "00000000" + (int)ActivityType.FreeModeGlossary, ActivityType.FreeModeGlossary.ToString(), 1);
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", CulturalFolder + "00000000", ActivityType.CulturalCards.ToString(), 1);
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", MapsFolder + "00000000", ActivityType.Maps.ToString(), 1);
            // the help-on-word activities that word links lead to (LearningUtility: a link's activity id is its type's name)
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", "HOW_Conjugated_Verb", ActivityType.ConjugatedVerb.ToString(), 1);
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", "HOW_Pronunciation_Word", ActivityType.PronunciationWord.ToString(), 1);
            // the word pronunciation (Core: activity_type_sentence%form) of the dialogue question's verb, which its pronunciation link opens
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", ActivityId(ActivityType.DialogueExpressionWithoutReco) + "_1_S0%0", ActivityType.PronunciationWord.ToString(), 1);
            // the grammar link of the dictation (Core.AddGrammarLink: the grammar point's id and the grammar-link type's number)
            Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", ActivityId(ActivityType.GrammarLink) + (int)ActivityType.GrammarLink, ActivityType.GrammarLink.ToString(), 1);

            Sql.AppendLine("-- guided cells that read the library: the key vocabulary's glossary words (neutral forms) and the key grammar's points"
                + " (DaLearningContent.GetActivityOfSequence); the cultural cards and maps cells hold the discipline's library, the only id"
                + " their readers read cards and maps by (ContentReaderFactory.GetCulturalCardsActivityId, GetMapsActivityId)");
            Insert("j_activities_of_sequence", "ref_activityID, activity_of_sequenceID, row_order", ActivityId(ActivityType.KeyVocabulary), "1", 0);
            Insert("j_activities_of_sequence", "ref_activityID, activity_of_sequenceID, row_order", ActivityId(ActivityType.KeyVocabulary), "2", 1);
            Insert("j_activities_of_sequence", "ref_activityID, activity_of_sequenceID, row_order", ActivityId(ActivityType.KeyGrammarExplanations), GrammarFolder + "00000001", 0);
            foreach (ActivityType library in new[] { ActivityType.CulturalCards, ActivityType.Maps })
            {
                string libraryId = SqlLiteral((library == ActivityType.Maps ? MapsFolder : CulturalFolder) + "00000000"), cell = SqlLiteral("CELL" + ((int)library).ToString("0000"));
                Sql.AppendLine("UPDATE j_cell_activities SET ref_activityID = " + libraryId + " WHERE cellID = " + cell + ";");
                Sql.AppendLine("UPDATE j_cell_subactivities SET activityID = " + libraryId + " WHERE cellID = " + cell + ";");
            }

            Sql.AppendLine("-- workshops: the item tree each workshop page reads (category -> family or topic -> activities), for every level");
            foreach (WorkshopType workshop in Activities.Select(r => (WorkshopType)r[3]).Distinct())
            {
                // Grammar: category -> subcategory -> rule; Vocabulary: category -> family; Listening: category -> topic;
                // Speaking: communication medium -> topic; Writing, Thematic: topic; Cultural: category; Bonus: one topic an activity.
                int depth = workshop == WorkshopType.Grammar ? 3
                    : workshop == WorkshopType.Vocabulary || workshop == WorkshopType.Listening || workshop == WorkshopType.Speaking ? 2 : 1;
                // a grammar link is opened by a link only, which hands on its sub-points (BoNavigationLink, BoActivityGrammarLink), one verb's conjugation too (its verb is the link's owner); the glossary
                // of the library is the free mode glossary in a workshop (BoWorkshopBase.GetFreeModeSpecificActivityId)
                object[][] rows = Activities.Where(r => (WorkshopType)r[3] == workshop && (ActivityType)r[0] != ActivityType.GrammarLink && (ActivityType)r[0] != ActivityType.ConjugatedVerb && (ActivityType)r[0] != ActivityType.Glossary).ToArray();
                IEnumerable<object[][]> topics = workshop == WorkshopType.Bonus ? rows.Select(r => new[] { r }) : new[] { rows };
                int number = 0;
                foreach (object[][] topic in topics)
                {
                    string itemId = "WK_" + workshop.ToString().ToUpperInvariant() + "_" + (++number);
                    for (int level = 1; level <= depth; level++)
                    {
                        string parentId = itemId;
                        if (level > 1) itemId += "_1";
                        Insert("t_workshops_items", "disciplineID, workshop_item_typeID, workshop_itemID", DisciplineId, workshop.ToString(), itemId);
                        Insert("t_workshop_details", "title_localized_stringID, description_localized_stringID, workshop_itemID", Text(workshop + " topic " + itemId), Text(workshop + " topic description"), itemId);
                        if (level == 1) continue;
                        foreach (string levelId in Levels)
                        {
                            Insert("j_workshop_item_links", "learning_levelID, objectID, workshop_itemID", levelId, itemId, parentId);
                        }
                    }
                    // An activity belongs to one level (DaFreeSynthesis sums a workshop's time and items over the
                    // activities' links: one at each level would count them once a level under "All levels").
                    foreach (string levelId in Levels.Take(1))
                    {
                        foreach (object[] row in topic)
                        {
                            // the free mode glossary's instances are the glossary's words (neutral form ids, BpWorkshopBase.CreateNavigationContextGlossary);
                            // the cultural cards and maps are the discipline's library, as in their guided cells
                            ActivityType type = (ActivityType)row[0];
                            foreach (string id in type == ActivityType.FreeModeGlossary ? new[] { "1", "2" } : type == ActivityType.CulturalCards || type == ActivityType.Maps
                                ? new[] { (type == ActivityType.Maps ? MapsFolder : CulturalFolder) + "00000000" } : new[] { ActivityId(type) })
                            {
                                if (id.Length == 1) Insert("t_ref_activities", "ref_activityID, activity_typeID, activity_items_count", id, ActivityType.FreeModeGlossary.ToString(), 1);
                                Insert("j_workshop_item_links", "learning_levelID, objectID, workshop_itemID", levelId, id, itemId);
                            }
                        }
                        if (workshop != WorkshopType.Thematic) continue;
                        // the thematic types have no sound the topic's audio export takes (BoExportAudio): the topic holds the dictation too
                        Insert("j_workshop_item_links", "learning_levelID, objectID, workshop_itemID", levelId, ActivityId(ActivityType.Dictation), itemId);
                        // the topic's glossary (the free mode glossary of the topic's words, BpThematicWorkshop): two glossary words
                        // as its instances, and the words of the topic by lexical family and letter (DaFreeModeBase)
                        foreach (string[] word in new[] { new[] { "1", "A" }, new[] { "2", "B" } })
                        {
                            Insert("j_workshop_item_links", "learning_levelID, objectID, workshop_itemID", levelId, word[0], itemId);
                            Insert("j_workshop_item_words", "learning_levelID, workshop_itemID, wordID, lexical_familyID, letter", levelId, itemId, word[0], "270512", word[1]);
                        }
                    }
                }
            }
        }

        // ---- PDA content --------------------------------------------------------------------------

        /// <summary>
        /// The PDA content that PdaExport (Selvivik.TellMeMore.ContentAccess/Export/PDAExport.cs) reads under
        /// Content\D&lt;nn&gt;\Pda\: the learning paths (pda_learningpaths.xml, LP_DIRECTORY with a leading separator),
        /// a lesson file a sequence (title, file count and size, one pronunciation phrase with its translation and
        /// sound), the page templates (XHTML whose elements the export finds by their "key" and id) and Templates.xml,
        /// the shared files copied with the pages.
        /// </summary>
        private static void WritePda()
        {
            string root = Path.Combine(_root, "Content", "D" + DisciplineId.Substring(DisciplineId.Length - 2), "Pda");
            string templates = Path.Combine(root, "Templates");
            Directory.CreateDirectory(Path.Combine(root, LearningPathId));
            Directory.CreateDirectory(Path.Combine(root, "Media"));
            Directory.CreateDirectory(templates);
            File.WriteAllText(Path.Combine(root, "pda_learningpaths.xml"),
                "<LEARNING_PATHS><LEARNING_PATH LP_NAME=\"" + LearningPathId + "\" LP_DIRECTORY=\"\\" + LearningPathId + "\" /></LEARNING_PATHS>");
            string page = "<html><head><title>TellMeMore</title><link rel=\"stylesheet\" href=\"pda.css\" /></head><body>{0}</body></html>";
            string list = "<div key=\"title\">title</div><div key=\"sub_title\">sub title</div><selvivik_paragraph key=\"content\"><p key=\"line\"><a href=\"\">line</a></p></selvivik_paragraph>";
            var pages = new Dictionary<string, string>
            {
                { "SE000AT000EL000.htm", "<selvivik_paragraph key=\"content\"><p key=\"line\"><a href=\"\">lesson</a></p></selvivik_paragraph>" },
                { "lesson.html", "<div key=\"lesson_name\">lesson</div>" + string.Concat(new[] { "audio_phrases", "audio_dialogs", "videos", "words_to_keep", "cultural_slides" }
                    .Select(k => "<div key=\"" + k + "\"><a href=\"\">" + k + "</a></div>")) },
                { "phrases.html", list }, { "dialogs.html", list }, { "videos.html", list }, { "words_to_keep.html", list }, { "cultural_slides.html", list },
                { "phrase.html", "<div key=\"audio\"><a id=\"audio_file\" href=\"\">text</a></div><div key=\"content_2\">translation</div>" },
                { "dialog.html", "<div key=\"audio\"><a id=\"audio_file\" href=\"\">text</a></div><div key=\"content_2\">translation</div>" },
                { "cultural_slide.html", "<div key=\"title\">title</div><div key=\"text\">text</div><img key=\"image\" src=\"\" alt=\"\" />" },
            };
            foreach (var template in pages)
            {
                File.WriteAllText(Path.Combine(templates, template.Key), string.Format(page, template.Value));
            }
            File.WriteAllText(Path.Combine(templates, "pda.css"), "body { font-family: sans-serif; }\n");
            File.WriteAllText(Path.Combine(root, "Templates.xml"), "<TEMPLATES><FILE SOURCE=\"\\Templates\\pda.css\" /></TEMPLATES>");
            byte[] sound = SilentWav();
            for (int seq = 1; seq <= 2; seq++)
            {
                string sequenceId = "SEQ000" + seq;
                File.WriteAllBytes(Path.Combine(root, "Media", sequenceId + "_PHRASE1.wma"), sound);
                File.WriteAllText(Path.Combine(root, LearningPathId, sequenceId + ".xml"),
                    "<LESSON><TITLE>Sample sequence " + seq + "</TITLE><CONTENT TOTAL_FILE_SIZE=\"" + (sound.Length + 4096) + "\" TOTAL_FILE_NUMBER=\"5\">"
                    + "<AUDIOS><PHRASES_PRONUNCIATION><PHRASE><TEXT>Sample phrase " + seq + "</TEXT><TRANSLATIONS><TRANSLATION LT=\"en-GB\">(en-GB) Sample phrase " + seq
                    + "</TRANSLATION></TRANSLATIONS><SOUND SOURCE=\"\\Media\\" + sequenceId + "_PHRASE1.wma\" /></PHRASE></PHRASES_PRONUNCIATION></AUDIOS></CONTENT></LESSON>");
            }
        }

        private static void WriteProduct()
        {
            Sql.AppendLine("-- default product and its settings (DaProduct)");
            Insert("t_products", "productID, product_code, course_name, level_listID, default_product, activation_url, content_version, online_faqs_url, internet_site_url, update_url",
                ProductId, "SAMPLE", "Sample course", LevelListId, 1, "http://127.0.0.1/activation", 1, "http://127.0.0.1/faq", "http://127.0.0.1/", "http://127.0.0.1/update");
            foreach (ProductParameter parameter in Enum.GetValues(typeof(ProductParameter)))
            {
                // the settings DaProduct reads per discipline
                if (parameter == ProductParameter.ShowEuroNews || parameter == ProductParameter.ShowLevelTest
                    || parameter == ProductParameter.ShowProficiencyTest || parameter == ProductParameter.ShowProgressionTest)
                {
                    Insert("j_products_parameters_localized", "productID, product_parameter_typeID, disciplineID, parameter_value", ProductId, parameter.ToString(), DisciplineId, parameter == ProductParameter.ShowEuroNews ? 0 : 1);
                    continue;
                }
                int value = parameter == ProductParameter.MaximumProficiencyTestAttempt ? 2 : 1;
                Insert("j_products_parameters", "productID, product_parameter_typeID, parameter_value", ProductId, parameter.ToString(), value);
            }

            // Free-mode configuration (DaGeneral): <ProductSettings>\<productId>.xml
            FreeModeConfiguration configuration = new FreeModeConfiguration();
            foreach (object[] row in Activities)
            {
                configuration.ActivityTypeNames[(ActivityType)row[0]] = "STR_SAMPLE_ACTIVITY_" + row[0].ToString().ToUpperInvariant();
            }
            foreach (WorkshopType workshop in Activities.Select(r => (WorkshopType)r[3]).Distinct())
            {
                WorkshopData node = new WorkshopData();
                node.TypeOfWorkshop = workshop;
                node.PresentationStyle = "Default";
                node.Title = new TextData { ResourceId = "STR_SAMPLE_WORKSHOP_" + workshop.ToString().ToUpperInvariant() };
                node.Description = new TextData { ResourceId = "STR_SAMPLE_WORKSHOP_" + workshop.ToString().ToUpperInvariant() + "_DESCRIPTION" };
                configuration.WorkshopNodes.Add(node);
                PropertyInfo property = typeof(FreeModeConfiguration).GetProperty(workshop + "WorkshopConfiguration");
                FreeModeConfiguration.WorkshopConfiguration settings = (FreeModeConfiguration.WorkshopConfiguration)property.GetValue(configuration, null);
                settings.OrderedActivityTypeGroups.Add(ActivityTypeGroupType.Activities);
                settings.ActivityTypeGroupNames[ActivityTypeGroupType.Activities] = "STR_SAMPLE_GROUP_ACTIVITIES";
                settings.ActivityTypeGroupPresentationStyles[ActivityTypeGroupType.Activities] = "Default";
                OrderedActivityTypes types = new OrderedActivityTypes();
                foreach (object[] row in Activities.Where(r => (WorkshopType)r[3] == workshop)) types.Add((ActivityType)row[0]);
                settings.OrderedActivityTypes[ActivityTypeGroupType.Activities] = types;
            }
            string settingsDir = Path.Combine(_root, "ProductSettings");
            Directory.CreateDirectory(settingsDir);
            using (StreamWriter writer = new StreamWriter(Path.Combine(settingsDir, ProductId + ".xml")))
            {
                new XmlSerializer(typeof(FreeModeConfiguration)).Serialize(writer, configuration);
            }
            // Product documentation (DaProduct.GetProductDocumentation lists ProductInformation\<productId>: a
            // prefix and the interface language's code name the type and culture, a .swf is the guided tour):
            // one blank document of each type for each interface language.
            string documentation = Path.Combine(_root, "ProductInformation", ProductId);
            Directory.CreateDirectory(documentation);
            byte[] blankPdf = Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n"
                + "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n");
            byte[] blankSwf = { (byte)'F', (byte)'W', (byte)'S', 6, 17, 0, 0, 0, 0, 0, 12, 1, 0, 0x40, 0, 0, 0 };
            foreach (string code in new[] { "ANG", "FRA" })
            {
                foreach (string prefix in new[] { "EQ_", "PDA_", "RECO_", "KEY_", "QSG_", "QM_" })
                {
                    File.WriteAllBytes(Path.Combine(documentation, prefix + code + ".pdf"), blankPdf);
                }
                // Credits, guarantee, legal information and licence agreement are local files that
                // ProductAndServiceSitePage reads and shows inline: blank HTML.
                foreach (string prefix in new[] { "CRED_", "WR_", "ML_", "LC_" })
                {
                    File.WriteAllText(Path.Combine(documentation, prefix + code + ".htm"), "<p></p>");
                }
                File.WriteAllBytes(Path.Combine(documentation, code + "_GuidedTour.swf"), blankSwf);
            }
        }

        // ---- UI strings ------------------------------------------------------------------------

        /// <summary>Registers a UI string name and returns its lan number (global.xml id map).</summary>
        private static int LanNumber(string name)
        {
            int index = Strings.FindIndex(x => x[0] == name);
            if (index < 0) { Strings.Add(new[] { name }); index = Strings.Count - 1; }
            return index + 1;
        }

        // UI strings that the code formats (string.Format over a resource lookup), with the number of format items it fills.
        private static readonly Dictionary<string, int> FormatItems = new Dictionary<string, int>
        {
            { "STR_TIME_HOURS", 2 }, { "STR_TIME_MINUTS", 1 }, { "STR_HOURS_TIME", 1 }, { "STR_CERTIFICATION_TEXT", 1 },
            { "STR_WORK_CERTIFICATE", 1 }, { "STR_GLOBAL_SYNTHESIS_YOUR_WORK_THIS_WEEK", 1 }, { "STR_CERTIFICATION_SCORE", 1 },
            { "STR_TEST_RESULT_NUMBER", 1 }, { "STR_PT_TEST_RESULT_NUMBER", 1 }, { "STR_UE_LEVELS_EQUIVALENCES_PDF_ACCESS", 1 },
            { "STR_SYNTHESIS_THIS_WEEK_date", 2 }, { "STR_SYNTHESIS_BEFORE_Date", 1 }, { "STR_GUIDED_MODE_SYNTHESIS_TITLE", 1 },
            { "STR_PERCENT_DONE_OF_THE_LESSON", 1 }, { "STR_TIME_TO_FINISH_ESTIMATION_hours", 2 }, { "STR_TIME_TO_FINISH_ESTIMATION_minutes", 1 },
            { "STR_EXERCISE_NUMBER", 1 }, { "STR_SELECTION_RESULT_NUMBER", 1 }, { "STR_TEXT_NOT_DISPLAY_DIALOG_Answers", 1 },
            { "STR_WORD_TO_DROP_remaining_number", 1 }, { "STR_PDA_EXPORT_DATA_EXPLANATION_TEXT", 1 }, { "STR_PAGE_FORMAT", 2 },
            { "STR_CONFIRM_QUIT", 1 }, { "STR_USER_PROFIL_START_POPUP_TEXT", 1 }, { "STR_USER_PROFIL_END_POPUP_TEXT", 1 },
            { "STR_IDENTIFIED_HOME_WELCOME_TITLE", 1 }, { "STR_IDENTIFIED_HOME_NO_WORK_WELCOME_TEXT", 1 }, { "STR_IDENTIFIED_HOME_WORKED_WELCOME_TEXT", 1 },
            { "STR_IS_IT_YOUR_ACCOUNT", 1 }, { "STR_LEVELS_ACTIVATION_NO_CONNECTION", 1 }, { "STR_UNIDENTIFIED_HOME_WELCOME_TEXT", 1 },
            { "STR_PERSONAL_INFOS_DESCRIPTION", 1 }, { "STR_GUIDED_TOUR_CATCHPHRASE", 1 }, { "STR_REGISTRATION_TEXT", 1 },
            { "STR_ACTIVATION_PDF_ACCESS", 1 }, { "STR_ACTIVATE_LEVELS_AND_CATCH_KEY_BUTTON", 1 }, { "STR_ACTIVATE_LEVELS_AND_WORK_BUTTON", 1 },
            { "STR_ACTIVATE_NEW_LEVELS_SCREEN1_DESCRIPTION", 1 }, { "STR_ACTIVATION_KEY_CATCH_PROCESS_SCREEN1_NOTE", 1 },
            { "STR_ENTER_ACTIVATION_KEY_EXPLANATION_POPUP_TEXT", 1 }, { "STR_ENTER_LICENCE_NUMBER_EXPLANATION_POPUP_TEXT", 1 },
            { "STR_LEVELS_ACTIVATION_SCREEN_DESCRIPTION_Notification", 1 }, { "STR_LEVELS_ACTIVATION_SCREEN_DESCRIPTION_Test", 1 },
            { "STR_LEVELS_ACTIVATION_SECOND_USER_SCREEN_DESCRIPTION_Test", 1 }, { "STR_POP_UP_INACTIV_LEVEL_SELECTED_TEXT_Notification", 1 },
            { "STR_POP_UP_INACTIV_LEVEL_SELECTED_TEXT_Test", 1 },
        };

        private static string Placeholder(string name)
        {
            // The course language's name is French ("Anglais"): its English text.
            string words = name == "LAN_STR_ANGLAIS" ? "English" : Regex.Replace(name, "^(LAN_)?STR_", "").Replace('_', ' ').ToLowerInvariant();
            words = words.Length == 0 ? name : char.ToUpperInvariant(words[0]) + words.Substring(1);
            int items;
            return FormatItems.TryGetValue(name, out items) ? words + ":" + string.Concat(Enumerable.Range(0, items).Select(i => " {" + i + "}")) : words;
        }

        private static void WriteResources(string sourceRoot)
        {
            foreach (object[] row in Activities)
            {
                LanNumber("STR_SAMPLE_ACTIVITY_" + row[0].ToString().ToUpperInvariant());
                string workshop = "STR_SAMPLE_WORKSHOP_" + row[3].ToString().ToUpperInvariant();
                LanNumber(workshop);
                LanNumber(workshop + "_DESCRIPTION");
            }
            LanNumber("STR_SAMPLE_GROUP_ACTIVITIES");
            // The discipline's name and the enabled interface languages' names (p_languages.resourceID), which the language bar shows.
            foreach (string discipline in new[] { "LAN_STR_ANGLAIS", "STR_ENGLISH", "STR_FRENCH", "STR_GERMAN", "STR_AMERICAN", "STR_ITALIAN", "STR_SPANISH" }) LanNumber(discipline);
            // The instruction lines that the content's instruction type (1, as Fill gives every number) selects: the
            // practices' and the writing's padded to two digits, the text transformation's to three.
            foreach (string instruction in new[] { "STR_EXOS_12_13_CONSIGNE_01", "STR_EXOS_T14_CONSIGNE_01", "STR_EXO_15_CONSIGNE_001" }) LanNumber(instruction);
            if (sourceRoot != null)
            {
                // Every STR_ name the sources (code and markup) ask for, and every name handed literally to
                // LocalizationUtility (TMP_MSG_*, History_*...).
                Regex names = new Regex("\"((LAN_)?STR_[A-Za-z0-9_]+)\"|(?:GetResourceString|GetSpecificCultureResourceString)\\s*\\(\\s*\"([A-Za-z0-9_]+)\"");
                foreach (string file in Directory.EnumerateFiles(sourceRoot, "*.*", SearchOption.AllDirectories)
                         .Where(f => Regex.IsMatch(f, @"\.(cs|aspx|ascx|master|config|xml|sitemap)$") && f.IndexOf(Path.DirectorySeparatorChar + "sample" + Path.DirectorySeparatorChar, StringComparison.Ordinal) < 0)
                         .OrderBy(f => f, StringComparer.Ordinal))
                {
                    foreach (Match m in names.Matches(File.ReadAllText(file))) LanNumber(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[3].Value);
                }
            }
            // The big semantic families' names, at the fixed numbers the glossary reads (CommonAccess.BigSemanticFamiliesLanIds); no STR_ prefix, which the scan would take up from this file.
            for (int i = 0; i < 4; i++) Strings.Add(new[] { "BIG_SEMANTIC_FAMILY_" + (i + 1), (7550 + i).ToString() });
            string resources = Path.Combine(_root, "Resources");
            XmlSerializer serializer = new XmlSerializer(typeof(ResourceElementCollection));
            ResourceElementCollection ids = new ResourceElementCollection();
            for (int i = 0; i < Strings.Count; i++) ids.Elements.Add(new ResourceElement { Name = Strings[i][0], Value = Strings[i].Length > 1 ? Strings[i][1] : (i + 1).ToString() });
            Directory.CreateDirectory(resources);
            using (StreamWriter writer = new StreamWriter(Path.Combine(resources, "global.xml"))) serializer.Serialize(writer, ids);
            foreach (string lang in Languages)
            {
                ResourceElementCollection collection = new ResourceElementCollection { Language = lang };
                foreach (string[] s in Strings) collection.Elements.Add(new ResourceElement { Name = s[0], Value = (lang == "en-GB" ? "" : "(" + lang + ") ") + Placeholder(s[0]) });
                Directory.CreateDirectory(Path.Combine(resources, lang));
                using (StreamWriter writer = new StreamWriter(Path.Combine(resources, lang, "Global.xml"))) serializer.Serialize(writer, collection);
            }
            // Beeps and recorded silences of the audio export (AudioExport: bip<n>.wav, <culture>\s<nn>.wav).
            string audio = Path.Combine(resources, "audio");
            Directory.CreateDirectory(Path.Combine(audio, "en-GB"));
            // BoExportAudio names the recordings 1 to 11 and the beeps 1 and 2.
            for (int i = 1; i <= 11; i++)
            {
                if (i <= 3) File.WriteAllBytes(Path.Combine(audio, "bip" + i + ".wav"), SilentWav());
                File.WriteAllBytes(Path.Combine(audio, "en-GB", "s" + i.ToString("00") + ".wav"), SilentWav());
            }
        }
    }
}
