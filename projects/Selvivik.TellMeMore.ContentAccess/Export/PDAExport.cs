namespace Selvivik.TellMeMore.ContentAccess.Export
{
    using System;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.TellMeMore.BusinessData.Export;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.DataAccess.Export;
    using Selvivik.Types;
    using System.Collections.Generic;
    using System.Security.Permissions;
    using Process = System.Diagnostics.Process;

    /// <summary>
    /// Provides PDA export methods.
    /// </summary>
    public static class PdaExport
    {
        #region constants

        /// <summary>
        /// The name of the PDA directory in which are located all
        /// the files used to create the PDA version.
        /// </summary>
        private const string PdaDir = "Pda\\";

        /// <summary>
        /// The name of the templates directory.
        /// </summary>
        private const string TemplatesDir = "Templates\\";

        /// <summary>
        /// The name of the lesson template file.
        /// </summary>
        private const string LessonTemplateFile = "lesson.html";

        /// <summary>
        /// The name of the sentences template file.
        /// </summary>
        private const string SentencesTemplateFile = "phrases.html";

        /// <summary>
        /// The name of the sentence template file.
        /// </summary>
        private const string SentenceTemplateFile = "phrase.html";

        /// <summary>
        /// The name of the questions template file.
        /// </summary>
        private const string QuestionsTemplateFile = "dialogs.html";

        /// <summary>
        /// The name of the question template file.
        /// </summary>
        private const string QuestionTemplateFile = "dialog.html";

        /// <summary>
        /// The name of the videos template file.
        /// </summary>
        private const string VideosTemplateFile = "videos.html";

        /// <summary>
        /// The name of the words template file.
        /// </summary>
        private const string WordsTemplateFile = "words_to_keep.html";

        /// <summary>
        /// The name of the cultural slides template file.
        /// </summary>
        private const string CulturalSlidesTemplateFile = "cultural_slides.html";

        /// <summary>
        /// The name of the cultural slide template file.
        /// </summary>
        private const string CulturalSlideTemplateFile = "cultural_slide.html";

        /// <summary>
        /// The name of the index file.
        /// </summary>
        private const string IndexFile = "pda_learningpaths.xml";

        /// <summary>
        /// The Learning Paths file name.
        /// </summary>
        private const string LpFile = "pda_learningpaths.xml";

        /// <summary>
        /// The templates file name.
        /// </summary>
        private const string TemplatesFile = "Templates.xml";

        /// <summary>
        /// The INF file name.
        /// </summary>
        private const string InfFile = "mycab.inf";

        /// <summary>
        /// The CAB file name.
        /// </summary>
        private const string CabFile = "mycab.cab";

        /// <summary>
        /// The CAB executable file name, located in the Tools directory.
        /// </summary>
        private const string CabExe = "CabWiz\\cabwiz.exe";

        /// <summary>
        /// The Selvivik Company.
        /// </summary>
        private const string CompanyName = "Selvivik";

        /// <summary>
        /// XML-HTML types add in the final file as HTML doctype.
        /// </summary>
        private const string DocType = @"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd""><html xmlns=""http://www.w3.org/1999/xhtml"">";
        #endregion
        #region public methods
        /// <summary>
        /// Generates PDA data.
        /// </summary>
        /// <param name="sequences">The complete PDA export collection.</param>
        /// <param name="processId">The process identifier.</param>
        /// <param name="instructions">The process instructions.</param>
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "This is an old method from V7, we don't want to change this algorithm.")]
        [SecurityPermission(SecurityAction.LinkDemand)]
        public static void GeneratePdaData(PdaExportCollection sequences, SelvivikId processId, Dictionary<string, string> instructions)
        {
            try
            {
                Collection<string> translationLanguages = sequences.TranslationLanguages;
                IDaProcess process = DaProcessFactory.CreateFactory();

                foreach (PdaSelvivikId actualSequence in sequences.Items)
                {
                    // Each lesson is given five progress steps, matching the five
                    // StepInProcessItem calls below (audio phrases, dialogues, videos, words,
                    // cultural slides). If a section is added or removed, change this count to
                    // match.
                    process.DefineProcessItemMaxStep(processId, actualSequence.SequenceId, 5);
                }

                process.StartProcess(processId);

                string tempFolder = Paths.TempPath(true);
                // Each process id gets its own temp subfolder, so exports with different ids do
                // not share files. The catch block rebuilds this same path so it can delete it.
                tempFolder += processId + "\\";
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                // The content folder is "D" plus the last two characters of the discipline id's
                // text, then "Pda\". For example, id 1204 gives "...\D04\Pda\". An id whose text
                // is shorter than two characters makes Substring throw.
                string root = Paths.Content(true) + "D" + (sequences.DisciplineId + string.Empty).Substring((sequences.DisciplineId + string.Empty).Length - 2) + "\\" + PdaDir;

                // Lesson number 0, section 0 and item 0 give "SE000AT000EL000.htm". This name is
                // used for the multi-lesson index page, for the single lesson page when only one
                // lesson is exported, and for the CAB shortcut target.
                string indexFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", 0, 0, 0);
                XmlDocument indexXml = new XmlDocument();
                XmlNode memoryLessonNode = null;
                // The index page is built only when several lessons are exported. With one lesson,
                // memoryLessonNode stays null and the lesson page itself takes the index name.
                if (sequences.Items.Count > 1)
                {
                    LoadXml(indexXml, root + TemplatesDir + indexFileName);
                    // The selvivik_paragraph element is a wrapper whose first child is a row
                    // template. Rows are cloned from it, and the wrapper is later unwrapped and
                    // removed.
                    memoryLessonNode = indexXml.SelectSingleNode("//selvivik_paragraph[@key='content']");
                }

                int lessonNumber = 1;
                foreach (PdaSelvivikId actualSequence in sequences.Items)
                {
                    // If the process is no longer alive, the method returns at once. Files already
                    // written stay in the temp folder, no CAB is built and FinalizeProcess is not
                    // called.
                    if (!process.ProcessStillAlive(processId))
                    {
                        return;
                    }

                    XmlDocument lessonOverview = new XmlDocument();
                    LoadXml(lessonOverview, root + LpFile);
                    // The learning path id is placed directly into the XPath predicate, so it must
                    // not contain a single quote.
                    XmlNode lpFileRef = lessonOverview.SelectSingleNode("//LEARNING_PATHS/LEARNING_PATH[@LP_NAME='" + actualSequence.LearningPathId + "']");
                    string lpDirectory = string.Empty;
                    if (lpFileRef != null)
                    {
                        // The first character of LP_DIRECTORY is dropped before it is appended to
                        // root. Source paths elsewhere in the content files get the same Remove(0,
                        // 1).
                        lpDirectory = root + lpFileRef.Attributes["LP_DIRECTORY"].Value.Remove(0, 1) + "\\";
                    }
                    else
                    {
                        throw new ContentMappingException("This learning path can't be exported.");
                    }

                    XmlDocument sequenceXml = new XmlDocument();
                    string sequenceFileName = lpDirectory + actualSequence.SequenceId + ".xml";
                    LoadXml(sequenceXml, sequenceFileName);

                    XmlDocument lessonXml = new XmlDocument();
                    string templateFile = root + TemplatesDir + LessonTemplateFile;
                    LoadXml(lessonXml, templateFile);
                    XmlNode totalTrad = sequenceXml.SelectSingleNode("//LESSON/CONTENT");
                    // TOTAL_FILE_SIZE must be present and must parse as an int. It is not used to
                    // build files. It is only reported to FinalizeProcessItem at the end of the
                    // lesson.
                    string totalFilesSize = totalTrad.Attributes["TOTAL_FILE_SIZE"].Value;
                    int totalFilesSizeInt = 0;
                    if (!int.TryParse(totalFilesSize, out totalFilesSizeInt))
                    {
                        throw new ContentMappingException("Invalid size in sequence file: " + totalFilesSize);
                    }

                    XmlNode lessonNameSequence = sequenceXml.SelectSingleNode("//LESSON/TITLE");
                    XmlNode lessonNameLesson = lessonXml.SelectSingleNode("//div[@key='lesson_name']");
                    // The text node of the template div is overwritten, so the lesson template
                    // must keep a text child inside this div.
                    lessonNameLesson.FirstChild.Value = lessonNameSequence.FirstChild.Value;
                    // Removing the key attribute after filling a placeholder keeps the marker out
                    // of the saved HTML. Unfilled placeholders are removed as whole nodes instead.
                    lessonNameLesson.Attributes.RemoveNamedItem("key");

                    XmlNode contentAudiosNode = sequenceXml.SelectSingleNode("//LESSON/CONTENT/AUDIOS");
                    if (contentAudiosNode != null)
                    {
                        // The phrases section depends on the AUDIOS node. When AUDIOS is missing,
                        // both the phrase link and the dialogue link are removed further down.
                        XmlNode phrasesPronunciationAudio = sequenceXml.SelectSingleNode("//LESSON/CONTENT/AUDIOS/PHRASES_PRONUNCIATION");
                        if (phrasesPronunciationAudio != null && phrasesPronunciationAudio.ChildNodes.Count > 0)
                        {
                            XmlDocument phrasesXml = new XmlDocument();
                            string templateFile1 = root + TemplatesDir + SentencesTemplateFile;
                            LoadXml(phrasesXml, templateFile1);
                            // The file name pattern is SE = lesson number, AT = section (1
                            // phrases, 2 dialogues, 3 videos, 4 words, 5 slides), EL = item
                            // number. EL000 is the section's list page. For example, lesson 2,
                            // phrase 3 gives "SE002AT001EL003.htm".
                            string destFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 1, 0);

                            XmlNode titleNode = phrasesXml.SelectSingleNode("//div[@key='title']");
                            // The instructions dictionary must hold every STR_* key used here. A
                            // missing key throws KeyNotFoundException, which sends the export into
                            // the catch block.
                            titleNode.FirstChild.Value = instructions["STR_AUDIOS"];
                            titleNode.Attributes.RemoveNamedItem("key");

                            XmlNode subTitleNode = phrasesXml.SelectSingleNode("//div[@key='sub_title']");
                            subTitleNode.FirstChild.Value = instructions["STR_AUDIO_PHRASES"];
                            subTitleNode.Attributes.RemoveNamedItem("key");

                            XmlNode phrasesXmlNode = phrasesXml.SelectSingleNode("//selvivik_paragraph[@key='content']");

                            int childPhraseCounter = 1;
                            foreach (XmlNode phraseNode in phrasesPronunciationAudio.ChildNodes)
                            {
                                string phraseFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 1, childPhraseCounter);
                                XmlDocument phraseXml = new XmlDocument();
                                string templateFile2 = root + TemplatesDir + SentenceTemplateFile;
                                LoadXml(phraseXml, templateFile2);

                                // Each phrase entry is read by position: child 0 holds the text,
                                // child 1 holds the translations, and child 2 carries SOURCE for
                                // the audio.
                                string content1 = phraseNode.ChildNodes[0].FirstChild.Value;
                                string content2 = GetTranslation(phraseNode.ChildNodes[1], translationLanguages);
                                string audioFile = phraseNode.ChildNodes[2].Attributes["SOURCE"].Value.Remove(0, 1);
                                // The audio file shares the page's name with a .wma extension. For
                                // example, "SE002AT001EL003.htm" goes with "SE002AT001EL003.wma".
                                string audioDest = phraseFileName.Replace(".htm", ".wma");

                                XmlNode audioNode = phraseXml.SelectSingleNode("//a[@id='audio_file']");
                                audioNode.FirstChild.Value = content1;
                                audioNode.Attributes["href"].Value = audioDest;
                                audioNode.ParentNode.Attributes.RemoveNamedItem("key");

                                XmlNode contentNode = phraseXml.SelectSingleNode("//div[@key='content_2']");
                                contentNode.FirstChild.Value = content2;
                                contentNode.Attributes.RemoveNamedItem("key");

                                CopyFile(root + audioFile, tempFolder + audioDest);

                                // Saving the phrase file.
                                StreamWriter sw = new StreamWriter(tempFolder + phraseFileName);
                                // The saved HTML is DocType followed by everything from "<head>"
                                // onward. This drops the XML declaration and the template's own
                                // opening html tag, which DocType supplies. A template without
                                // "<head>" makes IndexOf return -1, and Remove then throws.
                                sw.Write(DocType +
                                        phraseXml.OuterXml.Remove(
                                            0,
                                            phraseXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                                sw.Close();

                                // Adding the new node in memory.
                                // The question node is always only one level above the paragraph node.
                                // Due to the only way to read/write the last created file.
                                XmlNode longParagraph = phrasesXmlNode.FirstChild.CloneNode(true);
                                // The clone's first child is the link. Its href points to the item
                                // page, and its text shows the phrase.
                                longParagraph.FirstChild.Attributes["href"].Value = phraseFileName;
                                longParagraph.FirstChild.FirstChild.Value = content1;
                                longParagraph.Attributes.RemoveNamedItem("key");
                                phrasesXmlNode.AppendChild(longParagraph);

                                childPhraseCounter++;
                            }

                            // This removes the row template now that all real rows have been
                            // appended after it.
                            phrasesXmlNode.RemoveChild(phrasesXmlNode.FirstChild);
                            // An XmlNode's Name is never empty, so this moves every remaining
                            // child in order out of the wrapper, placing each one just before it.
                            // This keeps the rows in their original sequence.
                            while (phrasesXmlNode.ChildNodes.Count > 0 && !string.IsNullOrEmpty(phrasesXmlNode.FirstChild.Name))
                            {
                                phrasesXmlNode.ParentNode.InsertBefore(phrasesXmlNode.ChildNodes[0], phrasesXmlNode);
                            }

                            // The now-empty selvivik_paragraph wrapper is removed so the custom
                            // element does not appear in the HTML.
                            phrasesXmlNode.ParentNode.RemoveChild(phrasesXmlNode);

                            // Saving the phrases file.
                            StreamWriter sw1 = new StreamWriter(tempFolder + destFileName);
                            sw1.Write(DocType +
                                     phrasesXml.OuterXml.Remove(
                                         0,
                                         phrasesXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                            sw1.Close();

                            // Adding the link in the lesson file.
                            XmlNode audioPhrasesNode = lessonXml.SelectSingleNode("//div[@key='audio_phrases']");
                            audioPhrasesNode.Attributes.RemoveNamedItem("key");
                            // The lesson page links to the section list page (EL000), not to
                            // individual items.
                            audioPhrasesNode.FirstChild.Attributes["href"].Value = destFileName;
                            audioPhrasesNode.FirstChild.FirstChild.Value = instructions["STR_AUDIO_PHRASES"];
                        }
                        else
                        {
                            // Remove the AUDIO_PHRASES div node.
                            XmlNode audioPhrasesNode = lessonXml.SelectSingleNode("//div[@key='audio_phrases']");
                            audioPhrasesNode.ParentNode.RemoveChild(audioPhrasesNode);
                        }

                        // After the AUDIO_PHRASES, it's always the AUDIO_DIALOGUES, so update only after the phrases are properly handled.
                        process.StepInProcessItem(processId, actualSequence.SequenceId, 1);

                        XmlNode questionsDialoguesNode = sequenceXml.SelectSingleNode("//LESSON/CONTENT/AUDIOS/QUESTIONS");
                        if (questionsDialoguesNode != null && questionsDialoguesNode.ChildNodes.Count > 0)
                        {
                            XmlDocument questionsXml = new XmlDocument();
                            string templateFile1 = root + TemplatesDir + QuestionsTemplateFile;
                            LoadXml(questionsXml, templateFile1);
                            // The dialogues section uses AT002. Item pages and their .wma files
                            // follow the same EL numbering as the phrases.
                            string destFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 2, 0);

                            XmlNode titleNode = questionsXml.SelectSingleNode("//div[@key='title']");
                            titleNode.FirstChild.Value = instructions["STR_AUDIOS"];
                            titleNode.Attributes.RemoveNamedItem("key");

                            XmlNode subTitleNode = questionsXml.SelectSingleNode("//div[@key='sub_title']");
                            subTitleNode.FirstChild.Value = instructions["STR_AUDIO_DIALOGUES"];
                            subTitleNode.Attributes.RemoveNamedItem("key");

                            XmlNode questionsXmlNode = questionsXml.SelectSingleNode("//selvivik_paragraph[@key='content']");

                            int childQuestionCounter = 1;
                            foreach (XmlNode questionNode in questionsDialoguesNode.ChildNodes)
                            {
                                string questionFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 2, childQuestionCounter);
                                XmlDocument questionXml = new XmlDocument();
                                string templateFile2 = root + TemplatesDir + QuestionTemplateFile;
                                LoadXml(questionXml, templateFile2);

                                // Dialogue entries use the same positional layout as phrases:
                                // text, translations, then the SOURCE node.
                                string content1 = questionNode.ChildNodes[0].FirstChild.Value;
                                string content2 = GetTranslation(questionNode.ChildNodes[1], translationLanguages);
                                string audioFile = questionNode.ChildNodes[2].Attributes["SOURCE"].Value.Remove(0, 1);
                                string audioDest = questionFileName.Replace(".htm", ".wma");

                                XmlNode audioNode = questionXml.SelectSingleNode("//a[@id='audio_file']");
                                audioNode.FirstChild.Value = content1;
                                audioNode.Attributes["href"].Value = audioDest;
                                audioNode.ParentNode.Attributes.RemoveNamedItem("key");

                                XmlNode contentNode = questionXml.SelectSingleNode("//div[@key='content_2']");
                                contentNode.FirstChild.Value = content2;
                                contentNode.Attributes.RemoveNamedItem("key");

                                CopyFile(root + audioFile, tempFolder + audioDest);

                                // Saving the question file.
                                StreamWriter sw = new StreamWriter(tempFolder + questionFileName);
                                sw.Write(DocType +
                                        questionXml.OuterXml.Remove(
                                            0,
                                            questionXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                                sw.Close();

                                // Adding the new node in memory.
                                // The question node is always only one level above the paragraph node.
                                // Due to the only way to read/write the last created file.
                                XmlNode longParagraph = questionsXmlNode.FirstChild.CloneNode(true);
                                longParagraph.FirstChild.Attributes["href"].Value = questionFileName;
                                longParagraph.FirstChild.FirstChild.Value = content1;
                                longParagraph.Attributes.RemoveNamedItem("key");
                                questionsXmlNode.AppendChild(longParagraph);

                                childQuestionCounter++;
                            }

                            questionsXmlNode.RemoveChild(questionsXmlNode.FirstChild);
                            while (questionsXmlNode.ChildNodes.Count > 0 && !string.IsNullOrEmpty(questionsXmlNode.FirstChild.Name))
                            {
                                questionsXmlNode.ParentNode.InsertBefore(questionsXmlNode.ChildNodes[0], questionsXmlNode);
                            }

                            questionsXmlNode.ParentNode.RemoveChild(questionsXmlNode);

                            // Saving the questions file.
                            StreamWriter sw1 = new StreamWriter(tempFolder + destFileName);
                            sw1.Write(DocType +
                                     questionsXml.OuterXml.Remove(
                                         0,
                                         questionsXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                            sw1.Close();

                            // Adding the link in the lesson file.
                            XmlNode audioDialogsNode = lessonXml.SelectSingleNode("//div[@key='audio_dialogs']");
                            audioDialogsNode.Attributes.RemoveNamedItem("key");
                            audioDialogsNode.FirstChild.Attributes["href"].Value = destFileName;
                            audioDialogsNode.FirstChild.FirstChild.Value = instructions["STR_AUDIO_DIALOGUES"];
                        }
                        else
                        {
                            // Remove the AUDIO_DIALOGUES div node.
                            XmlNode audioDialoguesNode = lessonXml.SelectSingleNode("//div[@key='audio_dialogs']");
                            audioDialoguesNode.ParentNode.RemoveChild(audioDialoguesNode);
                        }

                        process.StepInProcessItem(processId, actualSequence.SequenceId, 2);
                    }
                    else
                    {
                        // Remove the AUDIO_PHRASES div node.
                        XmlNode audioPhrasesNode = lessonXml.SelectSingleNode("//div[@key='audio_phrases']");
                        audioPhrasesNode.ParentNode.RemoveChild(audioPhrasesNode);

                        // Remove the AUDIO_DIALOGUES div node.
                        XmlNode audioDialoguesNode = lessonXml.SelectSingleNode("//div[@key='audio_dialogs']");
                        audioDialoguesNode.ParentNode.RemoveChild(audioDialoguesNode);

                        // Both audio sections are skipped here, so step 2 is recorded directly to
                        // keep progress at the same point as the other branch.
                        process.StepInProcessItem(processId, actualSequence.SequenceId, 2);
                    }

                    // Lesson Videos.
                    XmlNode videosNode = sequenceXml.SelectSingleNode("//LESSON/CONTENT/VIDEOS/LESSON_VIDEOS");
                    if (videosNode != null && videosNode.ChildNodes.Count > 0)
                    {
                        XmlDocument videosXml = new XmlDocument();
                        string templateFile1 = root + TemplatesDir + VideosTemplateFile;
                        LoadXml(videosXml, templateFile1);
                        string destFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 3, 0);

                        XmlNode titleNode = videosXml.SelectSingleNode("//div[@key='title']");
                        titleNode.FirstChild.Value = instructions["STR_VIDEOS"];
                        titleNode.Attributes.RemoveNamedItem("key");

                        XmlNode videosXmlNode = videosXml.SelectSingleNode("//selvivik_paragraph[@key='content']");

                        int childVideoCounter = 1;
                            foreach (XmlNode video in videosNode.ChildNodes)
                            {
                                // Videos get no per-item HTML page. The list row links straight to
                                // the copied .wmv file, which is named like "SE002AT003EL001.wmv".
                                string videosFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.wmv", lessonNumber, 3, childVideoCounter);
                                string content1 = video.ChildNodes[0].FirstChild != null ? video.ChildNodes[0].FirstChild.Value : null;

                                // If there's no TITLE for this Video, insert a default one.
                                if (string.IsNullOrEmpty(content1))
                                {
                                    // A video with no title is labelled with the STR_VIDEOS text
                                    // plus a two-digit counter. For example, the third video gets
                                    // "…03".
                                    content1 = instructions["STR_VIDEOS"] + string.Format(CultureInfo.InvariantCulture, "{0:00}", childVideoCounter);
                                }

                                // For videos the source is child 1, not child 2, because a video
                                // entry has no translation node.
                                string videoFile = video.ChildNodes[1].Attributes["SOURCE"].Value.Remove(0, 1);
                                string videoDest = videosFileName;

                                CopyFile(root + videoFile, tempFolder + videoDest);

                                // Adding the new node in memory.
                                // The question node is always only one level above the paragraph node.
                                // Due to the only way to read/write the last created file.
                                XmlNode longParagraph = videosXmlNode.FirstChild.CloneNode(true);
                                longParagraph.FirstChild.Attributes["href"].Value = videoDest;
                                longParagraph.FirstChild.FirstChild.Value = content1;
                                longParagraph.Attributes.RemoveNamedItem("key");
                                videosXmlNode.AppendChild(longParagraph);

                                childVideoCounter++;
                        }

                        videosXmlNode.RemoveChild(videosXmlNode.FirstChild);
                        while (videosXmlNode.ChildNodes.Count > 0 && !string.IsNullOrEmpty(videosXmlNode.FirstChild.Name))
                        {
                            videosXmlNode.ParentNode.InsertBefore(videosXmlNode.ChildNodes[0], videosXmlNode);
                        }

                        videosXmlNode.ParentNode.RemoveChild(videosXmlNode);

                        // Saving the videos file.
                        StreamWriter sw1 = new StreamWriter(tempFolder + destFileName);
                            sw1.Write(DocType + videosXml.OuterXml.Remove(0, videosXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                            sw1.Close();

                            // Adding the link in the lesson file.
                            XmlNode videosDiv = lessonXml.SelectSingleNode("//div[@key='videos']");
                            videosDiv.Attributes.RemoveNamedItem("key");
                            videosDiv.FirstChild.Attributes["href"].Value = destFileName;
                            videosDiv.FirstChild.FirstChild.Value = instructions["STR_VIDEOS"];
                    }
                    else
                    {
                        // Remove the VIDEOS div node.
                        XmlNode videosDiv = lessonXml.SelectSingleNode("//div[@key='videos']");
                        videosDiv.ParentNode.RemoveChild(videosDiv);
                    }

                    process.StepInProcessItem(processId, actualSequence.SequenceId, 3);

                    XmlNode wordsNode = sequenceXml.SelectSingleNode("//LESSON/CONTENT/WORDS_TO_KEEP");
                    if (wordsNode != null && wordsNode.ChildNodes.Count > 0)
                    {
                        XmlDocument wordsXml = new XmlDocument();
                        string templateFile1 = root + TemplatesDir + WordsTemplateFile;
                        LoadXml(wordsXml, templateFile1);
                        string destFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 4, 0);

                        XmlNode titleNode = wordsXml.SelectSingleNode("//div[@key='title']");
                        titleNode.FirstChild.Value = instructions["STR_WORDS_TO_LEARN"];
                        titleNode.Attributes.RemoveNamedItem("key");
                        XmlNode wordsXmlNode = wordsXml.SelectSingleNode("//selvivik_paragraph[@key='content']");

                        int childWordCounter = 1;
                        foreach (XmlNode wordNode in wordsNode.ChildNodes)
                        {
                            // Word audio files use section AT004 and are linked from the single
                            // words page. No per-word page is created.
                            string wordFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.wma", lessonNumber, 4, childWordCounter);
                            string content1 = wordNode.ChildNodes[0].FirstChild.Value;
                            string content2 = GetTranslation(wordNode.ChildNodes[1], translationLanguages);
                            string audioFile = wordNode.ChildNodes[2].Attributes["SOURCE"].Value.Remove(0, 1);
                            string audioDest = wordFileName;

                            CopyFile(root + audioFile, tempFolder + audioDest);

                            // Adding the new node in memory.
                            // The question node is always only one level above the paragraph node.
                            // Due to the only way to read/write the last created file.
                            XmlNode longParagraph = wordsXmlNode.FirstChild.CloneNode(true);
                            // In the words template the link sits one level deeper than in the
                            // other lists. Child 0 of the row wraps the anchor, and child 1 holds
                            // the translation text.
                            longParagraph.FirstChild.FirstChild.Attributes["href"].Value = audioDest;
                            longParagraph.FirstChild.FirstChild.FirstChild.Value = content1;
                            longParagraph.ChildNodes[1].FirstChild.Value = content2;


                            // The key attribute is removed from both inner divs because the row
                            // itself carries none in this template.
                            longParagraph.ChildNodes[0].Attributes.RemoveNamedItem("key");
                            longParagraph.ChildNodes[1].Attributes.RemoveNamedItem("key");
                            wordsXmlNode.AppendChild(longParagraph);

                            childWordCounter++;
                        }

                        wordsXmlNode.RemoveChild(wordsXmlNode.FirstChild);
                        while (wordsXmlNode.ChildNodes.Count > 0 && !string.IsNullOrEmpty(wordsXmlNode.FirstChild.Name))
                        {
                            wordsXmlNode.ParentNode.InsertBefore(wordsXmlNode.ChildNodes[0], wordsXmlNode);
                        }

                        wordsXmlNode.ParentNode.RemoveChild(wordsXmlNode);

                        // Saving the words file.
                        StreamWriter sw1 = new StreamWriter(tempFolder + destFileName);
                        sw1.Write(DocType +
                                 wordsXml.OuterXml.Remove(
                                     0,
                                     wordsXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                        sw1.Close();

                        // Adding the link in the lesson file.
                        XmlNode wordsDiv = lessonXml.SelectSingleNode("//div[@key='words_to_keep']");
                        wordsDiv.Attributes.RemoveNamedItem("key");
                        wordsDiv.FirstChild.Attributes["href"].Value = destFileName;
                        wordsDiv.FirstChild.FirstChild.Value = instructions["STR_WORDS_TO_LEARN"];
                    }
                    else
                    {
                        // Remove the WORDS div node.
                        XmlNode wordsDiv = lessonXml.SelectSingleNode("//div[@key='words_to_keep']");
                        wordsDiv.ParentNode.RemoveChild(wordsDiv);
                    }

                    process.StepInProcessItem(processId, actualSequence.SequenceId, 4);

                    XmlNode slidesNode = sequenceXml.SelectSingleNode("//LESSON/CONTENT/CULTURAL_SLIDES");
                    if (slidesNode != null && slidesNode.ChildNodes.Count > 0)
                    {
                        XmlDocument slidesXml = new XmlDocument();
                        string templateFile1 = root + TemplatesDir + CulturalSlidesTemplateFile;
                        LoadXml(slidesXml, templateFile1);
                        string destFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 5, 0);

                        XmlNode titleNode = slidesXml.SelectSingleNode("//div[@key='title']");
                        titleNode.FirstChild.Value = instructions["STR_TOPIC_CONSULTATION"];
                        titleNode.Attributes.RemoveNamedItem("key");
                        XmlNode slidesXmlNode = slidesXml.SelectSingleNode("//selvivik_paragraph[@key='content']");

                        int childSlideCounter = 1;
                        foreach (XmlNode slideNode in slidesNode.ChildNodes)
                        {
                            // Each slide gets its own page and an image with the same name ending
                            // in .jpg. For example, lesson 1, slide 2 gives "SE001AT005EL002.htm"
                            // and "SE001AT005EL002.jpg".
                            string slideFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 5, childSlideCounter);
                            XmlDocument slideXml = new XmlDocument();
                            string templateFile2 = root + TemplatesDir + CulturalSlideTemplateFile;
                            LoadXml(slideXml, templateFile2);

                            string content1 = slideNode.ChildNodes[0].FirstChild.Value;
                            // Slide text is taken as-is from child 1. Unlike phrases, it does not
                            // go through GetTranslation.
                            string content2 = slideNode.ChildNodes[1].FirstChild.Value;
                            string imageFile = slideNode.ChildNodes[2].Attributes["SOURCE"].Value.Remove(0, 1);
                            string imageDest = slideFileName.Replace(".htm", ".jpg");

                            XmlNode titleNodeSlide = slideXml.SelectSingleNode("//div[@key='title']");
                            titleNodeSlide.FirstChild.Value = content1;
                            titleNodeSlide.Attributes.RemoveNamedItem("key");

                            XmlNode textNode = slideXml.SelectSingleNode("//div[@key='text']");
                            textNode.FirstChild.Value = content2;
                            textNode.Attributes.RemoveNamedItem("key");

                            XmlNode imageNode = slideXml.SelectSingleNode("//img[@key='image']");
                            imageNode.Attributes["src"].Value = imageDest;
                            imageNode.Attributes.RemoveNamedItem("key");

                            CopyFile(root + imageFile, tempFolder + imageDest);

                            // Saving the slide file.
                            StreamWriter sw = new StreamWriter(tempFolder + slideFileName);
                            sw.Write(DocType +
                                    slideXml.OuterXml.Remove(
                                        0,
                                        slideXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                            sw.Close();

                            // Adding the new node in memory.
                            // The question node is always only one level above the paragraph node.
                            // Due to the only way to read/write the last created file.
                            XmlNode longParagraph = slidesXmlNode.FirstChild.CloneNode(true);
                            longParagraph.FirstChild.Attributes["href"].Value = slideFileName;
                            longParagraph.FirstChild.FirstChild.Value = content1;
                            longParagraph.Attributes.RemoveNamedItem("key");
                            slidesXmlNode.AppendChild(longParagraph);

                            childSlideCounter++;
                        }

                        slidesXmlNode.RemoveChild(slidesXmlNode.FirstChild);
                        while (slidesXmlNode.ChildNodes.Count > 0 && !string.IsNullOrEmpty(slidesXmlNode.FirstChild.Name))
                        {
                            slidesXmlNode.ParentNode.InsertBefore(slidesXmlNode.ChildNodes[0], slidesXmlNode);
                        }

                        slidesXmlNode.ParentNode.RemoveChild(slidesXmlNode);

                        // Saving the slides file.
                        StreamWriter sw1 = new StreamWriter(tempFolder + destFileName);
                        sw1.Write(DocType +
                                 slidesXml.OuterXml.Remove(
                                     0,
                                     slidesXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                        sw1.Close();

                        // Adding the link in the lesson file.
                        XmlNode slidesNode1 = lessonXml.SelectSingleNode("//div[@key='cultural_slides']");
                        slidesNode1.Attributes.RemoveNamedItem("key");
                        slidesNode1.FirstChild.Attributes["href"].Value = destFileName;
                        slidesNode1.FirstChild.FirstChild.Value = instructions["STR_TOPIC_CONSULTATION"];
                    }
                    else
                    {
                        // Remove the SLIDES div node.
                        XmlNode slidesNode1 = lessonXml.SelectSingleNode("//div[@key='cultural_slides']");
                        slidesNode1.ParentNode.RemoveChild(slidesNode1);
                    }

                    process.StepInProcessItem(processId, actualSequence.SequenceId, 5);

                    string lessonFileName = string.Empty;
                    if (sequences.Items.Count > 1)
                    {
                        // With several lessons, each lesson page is named SE{lesson}AT000EL000 and
                        // is linked from the index. With one lesson, the lesson page is the index
                        // file.
                        lessonFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", lessonNumber, 0, 0);
                    }
                    else
                    {
                        lessonFileName = string.Format(CultureInfo.InvariantCulture, "SE{0:000}AT{1:000}EL{2:000}.htm", 0, 0, 0);
                    }

                    // Saving the lesson file.
                    StreamWriter swLesson = new StreamWriter(tempFolder + lessonFileName);
                    swLesson.Write(
                        DocType + lessonXml.OuterXml.Remove(0, lessonXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                    swLesson.Close();

                    // Adding the new node in memory.
                    // The question node is always only one level above the paragraph node.
                    // Due to the only way to read/write the last created file.
                    if (sequences.Items.Count > 1 && memoryLessonNode != null)
                    {
                        XmlNode longParagraph = memoryLessonNode.FirstChild.CloneNode(true);
                        longParagraph.FirstChild.Attributes["href"].Value = lessonFileName;
                        longParagraph.FirstChild.FirstChild.Value = lessonNameSequence.FirstChild.Value;
                        longParagraph.Attributes.RemoveNamedItem("key");
                        memoryLessonNode.AppendChild(longParagraph);
                    }

                    lessonNumber++;

                    // The reported size is the TOTAL_FILE_SIZE declared in the sequence file, not
                    // a measured size. All lessons report the same CAB file name.
                    process.FinalizeProcessItem(processId, actualSequence.SequenceId, CabFile, totalFilesSizeInt);
                }

                // The index is unwrapped and saved only after every lesson has added its row.
                if (sequences.Items.Count > 1)
                {
                    memoryLessonNode.RemoveChild(memoryLessonNode.FirstChild);
                    while (memoryLessonNode.ChildNodes.Count > 0 && !string.IsNullOrEmpty(memoryLessonNode.FirstChild.Name))
                    {
                        memoryLessonNode.ParentNode.InsertBefore(memoryLessonNode.ChildNodes[0], memoryLessonNode);
                    }

                    memoryLessonNode.ParentNode.RemoveChild(memoryLessonNode);

                    // Saving the final file.
                    StreamWriter sw = new StreamWriter(tempFolder + indexFileName);
                    sw.Write(
                        DocType + indexXml.OuterXml.Remove(0, indexXml.OuterXml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase)));
                    sw.Close();
                }

                // Load templates file.
                XmlDocument templatesXml = new XmlDocument();
                // Templates.xml lists shared files such as styles and images that every page
                // needs.
                LoadXml(templatesXml, root + TemplatesFile);

                // Copy files from Templates.xml in parent folder.
                XmlNodeList files = templatesXml.SelectNodes("//FILE");
                foreach (XmlNode file in files)
                {
                    string fileName = file.Attributes["SOURCE"].Value.Remove(0, 1);
                    // The first character of SOURCE is dropped, then the "Templates\" prefix, so
                    // the shared files land flat in the temp folder next to the pages that
                    // reference them. SOURCE must therefore start with one character followed by
                    // "Templates\".
                    CopyFile(root + fileName, tempFolder + fileName.Remove(0, TemplatesDir.Length));
                }

                // Create CAB file in the temp cap directory.
                CreateInfFile(tempFolder, indexFileName);

                Process proc = new Process();
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.StartInfo.FileName = Paths.Tools(true) + CabExe;
                // The argument names the INF written by CreateInfFile, "mycab.inf", which is the
                // same name as InfFile.
                proc.StartInfo.Arguments = "\"" + tempFolder + "mycab.inf" + "\"";
                if (proc.Start())
                {
                    // WaitForExit blocks until the CAB wizard finishes, so the cleanup below does
                    // not delete its input while it is still running.
                    proc.WaitForExit();
                }
                else
                {
                    throw new ContentMappingException("Can't generate cab file: unable to launch the process.");
                }

                // Delete the temp files except the cab file.
                string[] files1 = Directory.GetFiles(tempFolder);
                foreach (string fileDel in files1)
                {
                    // Only files ending in .cab stay in the temp folder. Pages, media, shared
                    // files and the INF are all deleted.
                    if (!fileDel.EndsWith(".cab", StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(fileDel);
                    }
                }

                // Finish the process.
                process.FinalizeProcess(processId);
            }
            catch (Exception ex)
            {
                IDaProcess process = DaProcessFactory.CreateFactory();
                // On any failure the process is marked as cancelled, and the whole temp folder,
                // including any partial CAB, is removed before the error is rethrown.
                process.RequestProcessCancellation(processId);

                // Delete the directory.
                try
                {
                    string tempFolder = Paths.TempPath(true);
                    tempFolder += processId + "\\";
                    if (Directory.Exists(tempFolder))
                    {
                        Directory.Delete(tempFolder, true);
                    }
                }
                catch (Exception)
                {
                    // We don't care if we fail here, and we don't want to override the actual exception.
                }

                // Every failure, including ContentMappingException thrown above, reaches the
                // caller wrapped in a new ContentMappingException with the original as the inner
                // exception.
                throw new ContentMappingException("Exception during the PDA Export.", ex);
            }
        }

        /// <summary>
        /// Gets some information about a sequence to export.
        /// </summary>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="learningPathId">The learning path identifier.</param>
        /// <param name="sequenceId">The sequence identifier.</param>
        /// <returns>Returns the PDA file's information.</returns>
        public static PdaFileInfo GetSequenceInformation(SelvivikId disciplineId, SelvivikId learningPathId, SelvivikId sequenceId)
        {
            try
            {
                PdaFileInfo info = new PdaFileInfo();

                // This is the same content root rule as in GeneratePdaData: "D", then the last two
                // characters of the discipline id's text, then "Pda\".
                string root = Paths.Content(true) + "D" + (disciplineId + string.Empty).Substring((disciplineId + string.Empty).Length - 2) + "\\" + PdaDir;

                XmlDocument lessonOverview = new XmlDocument();
                LoadXml(lessonOverview, root + LpFile);
                XmlNode lpFileRef = lessonOverview.SelectSingleNode("//LEARNING_PATHS/LEARNING_PATH[@LP_NAME='" + learningPathId + "']");
                string lpDirectory = string.Empty;
                if (lpFileRef != null)
                {
                    lpDirectory = root + lpFileRef.Attributes["LP_DIRECTORY"].Value.Remove(0, 1) + "\\";
                }
                else
                {
                    throw new ContentMappingException("This learning path can't be exported.");
                }

                XmlDocument sequenceXml = new XmlDocument();
                string sequenceFileName = lpDirectory + sequenceId + ".xml";
                LoadXml(sequenceXml, sequenceFileName);

                XmlDocument lessonXml = new XmlDocument();
                string templateFile = root + TemplatesDir + LessonTemplateFile;
                LoadXml(lessonXml, templateFile);
                XmlNode totalTrad = sequenceXml.SelectSingleNode("//LESSON/CONTENT");
                string totalFilesSize = totalTrad.Attributes["TOTAL_FILE_SIZE"].Value;
                int totalFilesSizeInt = 0;
                // Both totals come from attributes on the sequence's CONTENT node. Nothing is
                // counted or measured on disk.
                if (!int.TryParse(totalFilesSize, out totalFilesSizeInt))
                {
                    throw new ContentMappingException("Invalid size in sequence file: " + totalFilesSize);
                }

                string totalNumberOfFiles = totalTrad.Attributes["TOTAL_FILE_NUMBER"].Value;
                int totalNumberOfFilesInt = 0;
                if (!int.TryParse(totalNumberOfFiles, out totalNumberOfFilesInt))
                {
                    throw new ContentMappingException("Invalid file number in sequence file: " + totalNumberOfFiles);
                }

                info.FileSizeBytes = totalFilesSizeInt;
                info.NumberOfFiles = totalNumberOfFilesInt;

                return info;
            }
            catch (ContentMappingException)
            {
                // A ContentMappingException passes through unchanged, so the caller sees the
                // specific message instead of the generic one.
                throw;
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Exception while getting sequence information for PDA Export.", ex);
            }
        }

        /// <summary>
        /// Loads the specified xml or the compacted <see cref="Selvivik.EditorialContent.Exploitation.CompactedContent"/> file
        /// in the specified <see cref="System.Xml.XmlDocument"/> based on the "SelvivikCompactedContent" application setting.
        /// </summary>
        /// <param name="xml">The document in which the compacted file will be loaded.</param>
        /// <param name="path">The file path.</param>
        /// <exception cref="System.ArgumentNullException">When xml is null.</exception>
        /// <exception cref="System.ArgumentException">When path is null or empty.</exception>
        /// <exception cref="System.InvalidOperationException">When legacy content is used.</exception>
        /// <exception cref="System.IO.IOException">The path points to a named pipe.</exception>
        /// <exception cref="System.ObjectDisposedException">When legacy content is used.</exception>
        /// <exception cref="System.Security.SecurityException">Thrown only in .Net 4.0, have to manage that because
        /// the code that calls that method must have unmanaged code permission.</exception>
        private static void LoadXml(XmlDocument xml, string path)
        {
            string compactedFiles = ConfigurationManager.AppSettings["SelvivikCompactedContent"];
            // A missing or "false" SelvivikCompactedContent setting means plain files on disk. Any
            // other value reads from the compacted store.
            if (string.IsNullOrEmpty(compactedFiles) || compactedFiles.Equals("false", StringComparison.OrdinalIgnoreCase))
            {
                xml.Load(path);
                return;
            }

            var memoryStream = CompactedContentAccess.Get(path);
            xml.Load(memoryStream);
            memoryStream.Close();
        }

        /// <summary>
        /// Copies the specified file in the specified path and treat the compacted file based on the "SelvivikCompactedContent" application setting.
        /// </summary>
        /// <param name="input">The path of the input file which will be copied.</param>
        /// <param name="output">The path of the destination file.</param>
        /// <exception cref="System.ArgumentNullException">When input is null.</exception>
        /// <exception cref="System.ArgumentException">When the source parameter is null. </exception>
        /// <exception cref="System.IO.DirectoryNotFoundException">When the source parameter refers to a directory. </exception>
        /// <exception cref="System.IO.IOException">When an I/O error occurred. </exception>
        /// <exception cref="System.Security.SecurityException">When the caller does not have the required permission.</exception>
        /// <exception cref="System.UnauthorizedAccessException">When the caller does not have the required permissions.</exception>
        /// <exception cref="System.ArgumentException">When the path parameter is a zero-length string, contains only white space,
        /// or contains one or more invalid characters over the filename part of path. You can query for invalid characters using
        /// the System.IO.Path.GetInvalidPathChars() method.</exception>
        /// <exception cref="System.ArgumentNullException">When the path is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">When mode does not contain one of the values in System.IO.FileMode or
        /// appendmode, filemode is createnew, or truncate but access is not readwrite.</exception>
        /// <exception cref="System.IO.DirectoryNotFoundException">When the path is invalid, such as being on an unmapped drive. </exception>
        /// <exception cref="System.IO.IOException">An i/o error, such as specifying FileMode.Append with nonseekable streams like
        /// named pipes; or the disk being full. </exception>
        private static void CopyFile(string input, string output)
        {
            string compactedFiles = ConfigurationManager.AppSettings["SelvivikCompactedContent"];
            if (string.IsNullOrEmpty(compactedFiles) || compactedFiles.Equals("false", StringComparison.OrdinalIgnoreCase))
            {
                // File.Copy is called without overwrite, so an existing destination throws. The
                // compacted branch below instead overwrites through FileMode.Create.
                File.Copy(input, output);
                return;
            }
            FileStream outputContent = new FileStream(output, FileMode.Create, FileAccess.Write);
            var memoryStream = CompactedContentAccess.Get(input);
            memoryStream.WriteTo(outputContent);
            memoryStream.Close();

            outputContent.Close();
        }

        /// <summary>
        /// Gets the translation in one of the existing languages.
        /// </summary>
        /// <param name="translationsNode">The node containing all the translations.</param>
        /// <param name="translationLanguages">The languages in which we want to display the translations.</param>
        /// <returns>Returns the string in one of the existing languages or an empty string.</returns>
        private static string GetTranslation(XmlNode translationsNode, Collection<string> translationLanguages)
        {
            // Languages are tried in the order given, so the first language in the collection that
            // has a translation wins. If none matches, an empty string is returned.
            foreach (string actualTranslationLangauge in translationLanguages)
            {
                foreach (XmlNode actualPhraseTranslation in translationsNode)
                {
                    // Every child of the translations node must carry an LT attribute.
                    if (actualPhraseTranslation.Attributes["LT"].Value == actualTranslationLangauge)
                    {
                        return actualPhraseTranslation.FirstChild.Value;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Creates an inf file in the specified path.
        /// </summary>
        /// <param name="path">The directory in which the file will be created.</param>
        /// <param name="indexFileName">The index file name.</param>
        /// <exception cref="ContentAccessException">Get short path name failed.</exception>
        private static void CreateInfFile(string path, string indexFileName)
        {
            string appName = ConfigurationManager.AppSettings["ProductName"];

            StringBuilder fileContent = new StringBuilder();
            fileContent.AppendLine("[Version]");
            fileContent.AppendLine("Signature = \"$Windows NT$\"");
            fileContent.AppendLine("Provider=%CompanyName%");
            fileContent.AppendLine("CESignature = \"$Windows CE$\";");
            fileContent.AppendLine("[CEStrings]");
            fileContent.AppendLine("InstallDir=%CE1%\\%AppName%");
            fileContent.AppendLine("AppName=\"" + appName + "\"");
            fileContent.AppendLine("[Strings]");
            fileContent.AppendLine("CompanyName=\"" + CompanyName + "\"");
            fileContent.AppendLine("[CEDevice]");
            fileContent.AppendLine("VersionMin=3.00");
            fileContent.AppendLine("VersionMax=4.99");
            fileContent.AppendLine("BuildMax=0xE0000000");
            fileContent.AppendLine("[SourceDisksNames]");
            // The buffer and the length passed to GetShortPathName are both 256 and must stay
            // equal.
            StringBuilder directoryPath = new StringBuilder(256);

            // This is done to avoid the use of spaces in the folder name which might cause problems with the cab wizard.
            if (NativeMethods.GetShortPathName(path.Remove(path.Length - 1), directoryPath, 256) <= 0)
            {
                throw new ContentAccessException("Can't get short path name.");
            }

            // Every source file is read from disk 1, which is this temp folder.
            fileContent.AppendLine("1=,\"" + appName + " Application\",," + directoryPath);
            fileContent.AppendLine("[SourceDisksFiles]");
            StringBuilder destinationFiles = new StringBuilder();
            destinationFiles.AppendLine("[Files]");
            string[] files = Directory.GetFiles(path);
            foreach (string aFile in files)
            {
                string[] pathSplit = aFile.Split('\\');
                // Only the file name part is written. Each file is mapped to disk 1 and also added
                // to the [Files] copy list.
                fileContent.AppendLine(pathSplit[pathSplit.Length - 1] + "=1");
                destinationFiles.AppendLine(pathSplit[pathSplit.Length - 1]);
            }

            fileContent.AppendLine("[DefaultInstall]");
            fileContent.AppendLine("CopyFiles=Files");
            fileContent.AppendLine("CEShortcuts=Shortcuts");
            fileContent.AppendLine("[DestinationDirs]");
            fileContent.AppendLine("Files = 0, %InstallDir%");
            fileContent.AppendLine("Shortcuts = 0, %CE11%");
            fileContent.AppendLine(destinationFiles.ToString());
            fileContent.AppendLine("[Shortcuts]");
            // The shortcut is created under %CE11% and opens the index file: the multi-lesson
            // index page, or the lesson page when only one lesson is exported.
            fileContent.AppendLine(@"""" + appName + @""",0," + indexFileName);

            // Saving the INF file.
            StreamWriter sw = new StreamWriter(path + InfFile);
            sw.Write(fileContent.ToString());
            sw.Close();
        }
        #endregion
    }
}
