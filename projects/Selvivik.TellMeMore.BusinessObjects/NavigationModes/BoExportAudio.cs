/*
 * Builds the audio export for a list of topics or sequences and starts generating it in the
 * background. ExportAudio reads each element's activities (topic activities are first cut down to
 * one per type in a fixed order) and turns each list into a track of audio, beep, recording and
 * silence elements through GetSoundsList. It wraps those tracks between an introduction track and
 * a conclusion track, registers an export process for all of their ids, and hands the track list
 * to AudioExport on a background call. It returns the process id at once. A separate pair of
 * public methods filters an element's activities down to the types that GetSoundsList can turn
 * into sound.
 */
namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
    using System;
    using Selvivik.TellMeMore.BusinessData.Export;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using System.Collections.ObjectModel;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
    using Selvivik.TellMeMore.BusinessData.Content.VideoSupport;
    using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
    using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
    using Selvivik.TellMeMore.BusinessData.Content.PronunciationWord;
    using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
    using Selvivik.TellMeMore.BusinessData.Content.Dictation;
    using Selvivik.Types;
    using Selvivik.TellMeMore.ContentAccess;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Export;
    using Selvivik.TellMeMore.Types;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.BusinessData.Content.Pronunciation;
    using System.Text.RegularExpressions;
    using System.Globalization;
    using MediumType = Selvivik.TellMeMore.BusinessData.Export.MediumType;
    using Selvivik.LanguageRules;

    public class BoExportAudio
    {
        /// <summary>
        /// The constructor is private, so code outside the class gets the object only through this
        /// property, which returns the shared instance held by Singleton&lt;BoExportAudio&gt;.
        /// </summary>
        public static BoExportAudio Instance
        {
            get { return Singleton<BoExportAudio>.Instance; }
        }

        private BoExportAudio(){}

        /// <summary>
        /// The backing field is static, so the flag is shared process-wide rather than per object,
        /// and it starts out true.
        /// </summary>
        private static bool _audioExportEnabled = true;
        public bool AudioExportEnabled
        {
            get { return _audioExportEnabled; }
            set { _audioExportEnabled = value; }
        }

        #region constants

        /// <summary>
        /// Values passed with BlankModeType.Time become fixed-length blanks.
        /// WordPronunciationSilence separates Recorder activities within a run of Recorder
        /// activities.
        /// </summary>
        private const int WordPronunciationSilence = 1000;
        /// <summary>
        /// DictationSilence separates consecutive dictations. It is also the trailing blank added
        /// when a run of dictation, video support, forum, pronunciation sentence or recorder
        /// activities ends.
        /// </summary>
        private const int DictationSilence = 3000;
        /// <summary>
        /// DialogueSilence is used only inside the RepeatAfter2 step, between the learner's model
        /// answer and the beep.
        /// </summary>
        private const int DialogueSilence = 1000;
        /// <summary>
        /// DialogueSilence2 is placed between dialogue steps and after the beep with id 2.
        /// </summary>
        private const int DialogueSilence2 = 1000;
        /// <summary>
        /// InterActivitySilence is added after every repeat-after activity, whether or not the next
        /// activity has the same type.
        /// </summary>
        private const int InterActivitySilence = 3000;
        /// <summary>
        /// SilenceCoeff is passed with BlankModeType.Coeff together with a sentence audio
        /// reference, so that blank is sized relative to that audio rather than fixed.
        /// </summary>
        private const int SilenceCoeff = 125;
        /// <summary>
        /// Content tracks start at number 2 because the introduction track is Track_01. Element
        /// index 0 gives Track_02, index 1 gives Track_03, and so on.
        /// </summary>
        private const int trackCountOffset = 2;
        #endregion


        /// <summary>
        /// Its signature matches ExportGenerator, so ExportAudio can start generation
        /// asynchronously through BeginInvoke.
        /// </summary>
        private delegate void ExportGeneratorDelegate(SelvivikId processId, Collection<AudioExportCollection> sequencesOrThemes, 
                                                     string resourcesPath);

        /// <summary>
        /// Walks the activities in their given order and appends one element list that becomes a
        /// single track. It compares each activity's type with the previous and next ones to detect
        /// runs of equal types. A heading recording goes at the start of a run and a trailing
        /// silence at its end, so consecutive activities of one type share one heading. Any
        /// exception, including the BusinessException thrown inside for a failed longest path, is
        /// rewrapped as a BusinessException by the catch blocks below.
        /// </summary>
        private static AudioExportCollection GetSoundsList(Collection<ActivityInformation> activities, Collection<string> translationLanguages)
        {
            try
            {
                AudioExportCollection audioExportCollection = new AudioExportCollection();
                //Variable used to chain activities together
                ActivityType previousActivityType = ActivityType.Undefined;
                //Variable used to chain activities together
                ActivityType nextActivityType = ActivityType.Undefined;

                // Collects the second, repeat-after-me pass of a run of Recorder activities. It is
                // appended to the main list only when the run ends, so all words are first heard
                // once and then repeated with pauses.
                AudioExportCollection tempTranslationsForRepeatAfter = new AudioExportCollection();
                // This is never reset inside the loop. The title recording with id 2 is therefore
                // added before only the first RepeatAfter1 or RepeatAfter3 of the whole list, not
                // once per run.
                bool hasPlayedRepeatAfterTitle = false;
                for (int i = 0; i < activities.Count; i++) 
                {
                    ActivityInformation activityInformation = activities[i];
                //treatment made to group activities together (optimization / readability)

                    if (i + 1 < activities.Count)
                    {
                        // Looks one activity ahead, so each case can tell whether it is the last
                        // of its run and must close it.
                        nextActivityType = activities[i + 1].Type;
                    }
                    else
                    {
                        // For the last activity the next type is Undefined, so every run-closing
                        // branch fires and the final run always gets its trailing elements.
                        nextActivityType = ActivityType.Undefined;
                    }

                // Types without a case add nothing to the list.
                switch(activityInformation.Type)
                {
                    //REPEAT AFTER
                    case ActivityType.RepeatAfter1:
                    case ActivityType.RepeatAfter2:
                    case ActivityType.RepeatAfter3:                       
                    case ActivityType.RepeatAfter4:

                        // RepeatAfter1 and RepeatAfter3 share the once-only title. RepeatAfter2
                        // and RepeatAfter4 add their own heading recording every time, even when
                        // repeated back to back.
                        if (activityInformation.Type == ActivityType.RepeatAfter1 ||
                            activityInformation.Type == ActivityType.RepeatAfter3)
                        {
                            if (!hasPlayedRepeatAfterTitle)
                            {
                                audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("2")));
                                hasPlayedRepeatAfterTitle = true;
                            }
                        }
                        else if (activityInformation.Type == ActivityType.RepeatAfter2)
                        {
                            audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("3")));
                        }
                        else if (activityInformation.Type == ActivityType.RepeatAfter4)
                        {
                            audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("4")));
                        }

                        //get activity
                        IActivityReader repeatAfterActivityReader =
                            ContentReaderFactory.GetActivityReader(activityInformation.Id,
                                                                   activityInformation.Type,
                                                                   translationLanguages);

                        #region Longest path

                        //get the treepath
                        DialogueAccess dialogueAccess = new DialogueAccess(activityInformation.Id);

                        Collection<int> fullPathSubActivities = new Collection<int>();
                        Collection<int> fullPathAnswers = new Collection<int>();

                        // GetLongestPath fills two parallel lists. The first holds the
                        // sub-activity id at each dialogue step, and the second holds the index of
                        // the answer taken at that step. Entry j of the second list therefore
                        // indexes the Answers of the sub-activity in entry j of the first. A false
                        // result aborts the whole export.
                        if (!dialogueAccess.GetLongestPath(ref fullPathSubActivities, ref fullPathAnswers))
                        {
                            throw new BusinessException("An exception occured while exporting the dialogue activity");
                        }

                        for (int j = 0; j < fullPathSubActivities.Count; j++)
                        {
                            int subActivityId = fullPathSubActivities[j];
                            // Sub-activities are fetched by the ids on the path, not by position.
                            // The as cast yields null for any other sub-activity type.
                            SubActivityDialogue dialogueSubActivity = repeatAfterActivityReader.GetSubActivity(subActivityId) as SubActivityDialogue;

                            // A blank is added between dialogue steps but not before the first
                            // one.
                            if (j > 0)
                            {
                                audioExportCollection.Add(new BlankElement(BlankModeType.Time, DialogueSilence2));
                            }
                            // Each step first plays the prompt: the video's audio when there is a
                            // video, then the computer question audio when its reference is not
                            // empty.
                            if (dialogueSubActivity.Video != null)
                            {
                                audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.Video.Reference)));
                            }

                            if (!String.IsNullOrEmpty(dialogueSubActivity.ComputerQuestion.Audio.Reference))
                            {
                                audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.ComputerQuestion.Audio.Reference)));
                            }
                            // RepeatAfter1 and RepeatAfter3 simply play the chosen answer's
                            // locutions after the prompt, so the whole longest dialogue is heard.
                            if (activityInformation.Type == ActivityType.RepeatAfter1 ||
                                activityInformation.Type == ActivityType.RepeatAfter3)
                            {
                                foreach (Sentence sentence in dialogueSubActivity.Answers[fullPathAnswers[j]].Locutions)
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(sentence.Audio.Reference)));
                                }
                            }
                            else if (activityInformation.Type == ActivityType.RepeatAfter2)
                            {
                                foreach (Sentence sentence in dialogueSubActivity.Answers[fullPathAnswers[j]].Locutions)
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(sentence.Audio.Reference)));
                                }
                                audioExportCollection.Add(new BlankElement(BlankModeType.Time, DialogueSilence));
                                audioExportCollection.Add(new AudioElement(MediumType.Beep, new SelvivikId("2")));
                                audioExportCollection.Add(new BlankElement(BlankModeType.Time, DialogueSilence2));
                                if (dialogueSubActivity.Video != null)
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.Video.Reference)));
                                }

                                if (!String.IsNullOrEmpty(dialogueSubActivity.ComputerQuestion.Audio.Reference))
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.ComputerQuestion.Audio.Reference)));
                                }

                                audioExportCollection.Add(new AudioElement(MediumType.Beep, new SelvivikId("1")));
                                foreach (Sentence sentence in dialogueSubActivity.Answers[fullPathAnswers[j]].Locutions)
                                {
                                    audioExportCollection.Add(new BlankElement(BlankModeType.Coeff, SilenceCoeff, new SelvivikId(sentence.Audio.Reference)));
                                }
                                foreach (Sentence sentence in dialogueSubActivity.Answers[fullPathAnswers[j]].Locutions)
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(sentence.Audio.Reference)));
                                }
                            }
                            else if (activityInformation.Type == ActivityType.RepeatAfter4)
                            {
                                audioExportCollection.Add(new AudioElement(MediumType.Beep, new SelvivikId("1")));
                                foreach (Sentence sentence in dialogueSubActivity.Answers[fullPathAnswers[j]].Locutions)
                                {
                                    audioExportCollection.Add(new BlankElement(BlankModeType.Coeff, SilenceCoeff, new SelvivikId(sentence.Audio.Reference)));
                                }
                            }
                            // For every repeat-after type, the computer's reply to the chosen
                            // answer follows when one exists.
                            if (dialogueSubActivity.Answers[fullPathAnswers[j]].ComputerAnswer != null)
                            {
                                audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.Answers[fullPathAnswers[j]].ComputerAnswer.Audio.Reference)));
                            }
                        }

                        #endregion

                        #region Dual role
                        //replay the whole path for the other role
                        if (activityInformation.Type == ActivityType.RepeatAfter4)
                        {
                            // This second pass over the same path plays the complete dialogue for
                            // RepeatAfter4. Each step gets beep 2 and a silence, then the prompt,
                            // the answer locutions and the computer reply.
                            for (int j = 0; j < fullPathSubActivities.Count; j++)
                            {
                                int subActivityId = fullPathSubActivities[j];
                                SubActivityDialogue dialogueSubActivity = repeatAfterActivityReader.GetSubActivity(subActivityId) as SubActivityDialogue;

                                audioExportCollection.Add(new AudioElement(MediumType.Beep, new SelvivikId(("2"))));
                                audioExportCollection.Add(new BlankElement(BlankModeType.Time, DialogueSilence2));

                                if (dialogueSubActivity.Video != null)
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.Video.Reference)));
                                }

                                if (!String.IsNullOrEmpty(dialogueSubActivity.ComputerQuestion.Audio.Reference))
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.ComputerQuestion.Audio.Reference)));
                                }

                                foreach (Sentence sentence in dialogueSubActivity.Answers[fullPathAnswers[j]].Locutions)
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(sentence.Audio.Reference)));
                                }

                                if (dialogueSubActivity.Answers[fullPathAnswers[j]].ComputerAnswer != null)
                                {
                                    audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dialogueSubActivity.Answers[fullPathAnswers[j]].ComputerAnswer.Audio.Reference)));
                                }
                            }
                        }
                        #endregion

                        // InterActivitySilence is added after every repeat-after activity whatever
                        // follows it. This differs from the run-based trailing silences of the
                        // other types.
                        audioExportCollection.Add(new BlankElement(BlankModeType.Time, InterActivitySilence));

                        break;

                    //DICTATION
                    case ActivityType.Dictation:

                        // The first dictation of a run gets heading recording 8. Later ones are
                        // separated from the previous dictation by DictationSilence instead.
                        if (previousActivityType != ActivityType.Dictation)
                        {
                            audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("8")));
                        }
                        else
                        {
                            audioExportCollection.Add(new BlankElement(BlankModeType.Time, DictationSilence));
                        }

                        //get activity
                        IActivityReader dictationActivityReader =
                            ContentReaderFactory.GetActivityReader(activityInformation.Id,
                                                                   activityInformation.Type,
                                                                   translationLanguages);
                        // The activity object supplies NumberOfSubActivities. Sub-activities are
                        // then read by index from 0 to that count minus 1.
                        Activity dictationActivity = dictationActivityReader.GetActivity();

                        SubActivityDictation dictationSubActivity;
                        //Fill in the medias list
                        for(int j=0; j < dictationActivity.NumberOfSubActivities; j++)
                        {
                            dictationSubActivity = dictationActivityReader.GetSubActivity(j) as SubActivityDictation;

                            audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(dictationSubActivity.Audio.Reference)));
                        }

                        // For example, Dictation, Dictation, Forum gives recording 8, the first
                        // dictation's audios, a silence, the second dictation's audios, a silence,
                        // and then Forum's heading 11.
                        if (nextActivityType != ActivityType.Dictation)
                        {
                            audioExportCollection.Add(new BlankElement(BlankModeType.Time, DictationSilence));
                        }

                        break;

                    //REPEAT AFTER VIDEO SUPPORT
                    case ActivityType.RepeatAfterVideoSupport:
                        // The heading recording 9 is added only when the previous activity was not
                        // also of this type. Each activity in the run contributes its whole video
                        // medium as one audio element.
                        if (activityInformation.Type == ActivityType.RepeatAfterVideoSupport &&
                            previousActivityType != ActivityType.RepeatAfterVideoSupport)
                        {
                            audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("9")));
                        }
                        IActivityReader repeatAfterVideoSupportActivityReader =
                            ContentReaderFactory.GetActivityReader(activityInformation.Id,
                                                                   activityInformation.Type,
                                                                   translationLanguages);
                        Activity repeatAfterVideoSupportActivity = repeatAfterVideoSupportActivityReader.GetActivity();
                        // This as cast yields null if the activity object is not an
                        // ActivityVideoSupport.
                        ActivityVideoSupport raVS = repeatAfterVideoSupportActivity as ActivityVideoSupport;

                        audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(raVS.VideoMedium.Reference)));
                        
                        if (nextActivityType != ActivityType.RepeatAfterVideoSupport)
                        {
                            audioExportCollection.Add(new BlankElement(BlankModeType.Time, DictationSilence));
                        }

                        break;

                    //FORUM
                    case ActivityType.Forum:
                        if (activityInformation.Type == ActivityType.Forum &&
                            previousActivityType != ActivityType.Forum)
                        {
                            audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("11")));
                        }
                        IActivityReader forumActivityReader =
                            ContentReaderFactory.GetActivityReader(activityInformation.Id,
                                                                   activityInformation.Type,
                                                                   translationLanguages);
                        Activity forumActivity = forumActivityReader.GetActivity();
                        // The activity is cast to ActivityRolePlayingVideoSupport and used through
                        // its ActivityRolePlaying base, whose Video audio becomes a single
                        // element.
                        ActivityRolePlaying forum = forumActivity as ActivityRolePlayingVideoSupport;

                        audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(forum.Video.Reference)));
                        
                        if (nextActivityType != ActivityType.Forum)
                        {
                            audioExportCollection.Add(new BlankElement(BlankModeType.Time, DictationSilence));
                        }

                        break;

                    //PRONUNCIATION SENTENCE
                    case ActivityType.PronunciationSentence:

                        // The heading recording 7 is added once per run of pronunciation
                        // sentences, with no separator between activities inside the run.
                        if (previousActivityType != ActivityType.PronunciationSentence)
                        {
                            audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("7")));
                        }

                        //get activity
                        IActivityReader pronunciationSentenceActivityReader =
                            ContentReaderFactory.GetActivityReader(activityInformation.Id,
                                                                   activityInformation.Type,
                                                                   translationLanguages);
                        Activity pronunciationSentenceActivity = pronunciationSentenceActivityReader.GetActivity();

                        SubActivityPronunciationSentence pronunciationSentenceSubActivity;
                        //Fill in the medias list
                        for(int j=0; j < pronunciationSentenceActivity.NumberOfSubActivities; j++)
                        {
                            // Each sentence produces three elements: its audio, beep 1, and a
                            // blank sized from the same audio for the learner's repetition.
                            pronunciationSentenceSubActivity = pronunciationSentenceActivityReader.GetSubActivity(j) as SubActivityPronunciationSentence;
                            audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(pronunciationSentenceSubActivity.Sentence.Audio.Reference)));
                            audioExportCollection.Add(new AudioElement(MediumType.Beep, new SelvivikId("1")));
                            audioExportCollection.Add(new BlankElement(BlankModeType.Coeff, SilenceCoeff, new SelvivikId(pronunciationSentenceSubActivity.Sentence.Audio.Reference)));
                        }
                        if (nextActivityType != ActivityType.PronunciationSentence)
                        {
                            audioExportCollection.Add(new BlankElement(BlankModeType.Time, DictationSilence));
                        }

                        break;

                    //RECORDER
                    case ActivityType.Recorder:

                        // The first Recorder of a run puts heading 5 in the main list and heading
                        // 6 at the head of the deferred repeat pass. Later Recorder activities in
                        // the run are separated by WordPronunciationSilence.
                        if (previousActivityType != ActivityType.Recorder)
                        {
                            audioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("5")));                            
                            tempTranslationsForRepeatAfter.Add(new AudioElement(MediumType.Recording, new SelvivikId("6")));
                        }
                        else
                        {
                            audioExportCollection.Add(new BlankElement(BlankModeType.Time, WordPronunciationSilence));
                        }

                        //get activity
                        IActivityReader pronunciationWordActivityReader =
                            ContentReaderFactory.GetActivityReader(activityInformation.Id,
                                                                   activityInformation.Type,
                                                                   translationLanguages);
                        Activity pronunciationWordActivity = pronunciationWordActivityReader.GetActivity();

                        SubActivityPronunciationWord pronunciationWordSubActivity;
                        //Fill in the medias list
                        for(int j=0; j < pronunciationWordActivity.NumberOfSubActivities; j++)
                        {
                            pronunciationWordSubActivity = pronunciationWordActivityReader.GetSubActivity(j) as SubActivityPronunciationWord;
                            // Each word goes into the main list once for listening. It also goes
                            // into the deferred list with beep 1 and a blank sized from its audio
                            // for repeating.
                            audioExportCollection.Add(new AudioElement(MediumType.Audio, new SelvivikId(pronunciationWordSubActivity.Sentence.Audio.Reference)));
                            tempTranslationsForRepeatAfter.Add(new AudioElement(MediumType.Audio, new SelvivikId(pronunciationWordSubActivity.Sentence.Audio.Reference)));
                            tempTranslationsForRepeatAfter.Add(new AudioElement(MediumType.Beep, new SelvivikId("1")));
                            tempTranslationsForRepeatAfter.Add(new BlankElement(BlankModeType.Coeff, SilenceCoeff, new SelvivikId(pronunciationWordSubActivity.Sentence.Audio.Reference)));
                        }
                        // For example, Recorder(a, b) then Recorder(c) gives 5, a, b, a short
                        // silence, c, then 6, a, beep, blank, b, beep, blank, c, beep, blank, and
                        // a DictationSilence. The deferred list is replaced afterwards, so a later
                        // Recorder run starts empty.
                        if (nextActivityType != ActivityType.Recorder)
                        {
                            foreach (Element element in tempTranslationsForRepeatAfter)
                            {
                                audioExportCollection.Add(element);
                            }

                            tempTranslationsForRepeatAfter = new AudioExportCollection();                            
                            audioExportCollection.Add(new BlankElement(BlankModeType.Time, DictationSilence));
                        }
                        
                        break;
                } 
                // This also runs for unhandled types, which add no sound but still end a run.
                previousActivityType = activityInformation.Type; 
                }
                return audioExportCollection;
            }
            catch (ContentAccessException cae)
            {
                throw new BusinessException("Content Access Exception occured during audio export", cae);
            }
            catch (System.Exception exception)
            {
                throw new BusinessException("An Exception occured during audio export", exception);
            }
        }

        /// <summary>
        /// Builds a one-element track holding recording 1. It gets a fresh Guid as sequence id so
        /// that it has its own entry when ExportAudio registers the export process.
        /// </summary>
        private static AudioExportCollection GetSoundsListForIntroduction(SelvivikId disciplineId)
        {
            AudioExportCollection introAudioExportCollection = new AudioExportCollection();
            introAudioExportCollection.TrackName = "Track_01_Introduction";
            introAudioExportCollection.SequenceId = new SelvivikId(Guid.NewGuid().ToString());
            introAudioExportCollection.DisciplineId = disciplineId;

            introAudioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("1")));

            return introAudioExportCollection;
        }

        /// <summary>
        /// Works like the introduction track with recording 10, numbered 99, while content tracks
        /// are numbered from 02 upward.
        /// </summary>
        private static AudioExportCollection GetSoundsListForConclusion(SelvivikId disciplineId)
        {
            AudioExportCollection conclusionAudioExportCollection = new AudioExportCollection();
            conclusionAudioExportCollection.TrackName = "Track_99_Conclusion";
            conclusionAudioExportCollection.SequenceId = new SelvivikId(Guid.NewGuid().ToString());
            conclusionAudioExportCollection.DisciplineId = disciplineId;

            conclusionAudioExportCollection.Add(new AudioElement(MediumType.Recording, new SelvivikId("10")));
            
            return conclusionAudioExportCollection;
        }

        /// <summary>
        /// Runs on a background thread through BeginInvoke. It passes the complete ordered track
        /// list, the process id and the resources path to AudioExport.GenerateAudioData.
        /// </summary>
        private void ExportGenerator(SelvivikId processId, Collection<AudioExportCollection> sequencesOrThemes, string resourcesPath)
        {
            AudioExport.GenerateAudioData(sequencesOrThemes, processId, resourcesPath);
        }

        /// <summary>
        /// Keeps at most one activity per type, in the fixed order RepeatAfter1, RepeatAfter2,
        /// RepeatAfter4, RepeatAfter3, Recorder, PronunciationSentence, Dictation,
        /// RepeatAfterVideoSupport. Types not listed here, Forum included, are left out. For
        /// example [Dictation d1, RepeatAfter3 x, Dictation d2, RepeatAfter1 y] becomes [y, x, d1].
        /// </summary>
        private Collection<ActivityInformation> SortWorkshopActivityInfos(Collection<ActivityInformation> activityInfosToSort)
        {
            Collection<ActivityInformation> collectionToReturn = new Collection<ActivityInformation>();

            FillElement(activityInfosToSort, ActivityType.RepeatAfter1, collectionToReturn);
            FillElement(activityInfosToSort, ActivityType.RepeatAfter2, collectionToReturn);
            FillElement(activityInfosToSort, ActivityType.RepeatAfter4, collectionToReturn);
            FillElement(activityInfosToSort, ActivityType.RepeatAfter3, collectionToReturn);
            FillElement(activityInfosToSort, ActivityType.Recorder, collectionToReturn);
            FillElement(activityInfosToSort, ActivityType.PronunciationSentence, collectionToReturn);
            FillElement(activityInfosToSort, ActivityType.Dictation, collectionToReturn);
            FillElement(activityInfosToSort, ActivityType.RepeatAfterVideoSupport, collectionToReturn);

            return collectionToReturn;
        }

        /// <summary>
        /// Appends only the first source item of the requested type, then stops. Nothing is added
        /// if no item matches.
        /// </summary>
        private void FillElement(Collection<ActivityInformation> source, ActivityType toAdd, Collection<ActivityInformation> dest)
        {
            foreach(ActivityInformation ai in source)
            {
            	if(ai.Type == toAdd)
            	{
            	    dest.Add(ai);
                    break;
            	}
            }
        }

        /// <summary>
        /// Topics use Free mode, which sorts and filters their activities before export.
        /// </summary>
        public SelvivikId ExportAudioForTopics(MediaExportAudio mediaExportCollection)
        {
            return ExportAudio(mediaExportCollection, NavigationMode.Free);
        }

        /// <summary>
        /// Sequences use Guided mode, which keeps the sequence's own activity order.
        /// </summary>
        public SelvivikId ExportAudioForSequences(MediaExportAudio mediaExportCollection)
        {
            return ExportAudio(mediaExportCollection, NavigationMode.Guided);
        }

        /// <summary>
        /// Returns as soon as generation has been started, so the result is only the process id to
        /// follow. Tracks are assembled in order: introduction, one track per element in ElementIds
        /// order, then conclusion.
        /// </summary>
        private SelvivikId ExportAudio(MediaExportAudio mediaExportCollection, NavigationMode navigationMode)
        {
            Collection<AudioExportCollection> sequencesAudioCollection = new Collection<AudioExportCollection>();

            AudioExportCollection introAudioCollection = GetSoundsListForIntroduction(mediaExportCollection.DisciplineId);
            sequencesAudioCollection.Add(introAudioCollection);

            // The same index is used for ElementNames, so ElementNames must have at least as many
            // entries as ElementIds.
            for (int i = 0; i < mediaExportCollection.ElementIds.Count; i++)
            {
                Collection<ActivityInformation> activities = null;
                switch (navigationMode)
                {
                    case NavigationMode.Free:
                        activities = BoExportMedia.Instance.GetActivitiesByTopicForExport(mediaExportCollection.ElementIds[i], mediaExportCollection.LevelId);
                        // A topic with no activities at this level stops the whole export before
                        // any process is created.
                        if (activities == null || activities.Count == 0)
                        {
                            throw new BusinessException("this topic can't be exported.");
                        }
                        activities = SortWorkshopActivityInfos(activities);
                        break;
                    case NavigationMode.Guided:
                        activities = BoExportMedia.Instance.GetSequenceActivities(mediaExportCollection.ElementIds[i]);
                        break;
                    default:
                        throw new BusinessException("navigation mode not supported for audio export");
                }

                AudioExportCollection audioCollection = GetSoundsList(activities, mediaExportCollection.TranslationLanguages);
                // The number is the element's position plus trackCountOffset. The first element
                // therefore becomes Track_02 followed by its cleaned name.
                audioCollection.TrackName = GenerateTrackName(i + trackCountOffset, mediaExportCollection.ElementNames[i]);
                audioCollection.SequenceId = mediaExportCollection.ElementIds[i];
                audioCollection.DisciplineId = mediaExportCollection.DisciplineId;

                sequencesAudioCollection.Add(audioCollection);
            }

            AudioExportCollection conclusionAudioCollection = GetSoundsListForConclusion(mediaExportCollection.DisciplineId);
            sequencesAudioCollection.Add(conclusionAudioCollection);



            // Ids are registered in the same order as the tracks: the introduction's generated id,
            // each element id, then the conclusion's generated id.
            Collection<SelvivikId> elementIds = new Collection<SelvivikId>();

            elementIds.Add(introAudioCollection.SequenceId);

            foreach (SelvivikId id in mediaExportCollection.ElementIds)
            {
                elementIds.Add(id);
            }

            elementIds.Add(conclusionAudioCollection.SequenceId);


            SelvivikId processId = BoExportMedia.Instance.CreateExportProcess(elementIds, ExportType.Audio);
            ExportGeneratorDelegate generator = new ExportGeneratorDelegate(ExportGenerator);
            
            // The callback and state are null, so nothing here waits for or observes the end of
            // generation. Progress is followed through processId.
            generator.BeginInvoke(processId, sequencesAudioCollection, Paths.AudioResources(true), null, null);

            return processId;
        }

        private string GenerateTrackName(int trackNumber, string elementName)
        {
            // Replaces each character that is not a word character, dot or hyphen with a space.
            // Inner spaces are kept and only the ends are trimmed. For example "Unit 3: At/Home"
            // with track number 2 becomes "Track_02_Unit 3  At Home".
            var trackName = Regex.Replace(elementName, "[^\\w\\.-]", " ");
            trackName = CultureRules.RemoveAccents(trackName);
            trackName = "_" + trackName.Trim();

            // D2 pads single digits, so 2 gives "02" while 100 stays "100". InvariantCulture keeps
            // the digits independent of the current culture.
            return ("Track_" + trackNumber.ToString("D2", CultureInfo.InvariantCulture) + trackName);
        }

         /// <summary>
        /// Gets the list of all sound activities in a sequence.
        /// </summary>
        /// <param name="sequenceId">Identifier of the sequence.</param>
        /// <returns>List of the audio activities of the sequence.</returns>
        public  Collection<ActivityInformation> GetExportableAudioActivitiesForSequence(SelvivikId sequenceId)
        {
            // Only filters by type. Unlike ExportAudio, it neither sorts nor removes repeated
            // types.
            Collection<ActivityInformation> activities = BoExportMedia.Instance.GetSequenceCells(sequenceId);
            return GetAudioActivities(activities);
        }

        /// <summary>
        /// Gets the list of all sound activities in a theme.
        /// </summary>
        /// <param name="topicId">Identifier of the theme.</param>
        /// <param name="levelId">Identifier of the level.</param>
        /// <returns>List of the audio activities of the theme.</returns>
        public  Collection<ActivityInformation> GetExportableAudioActivitiesForTopic(SelvivikId topicId, SelvivikId levelId)
        {
            // Unlike Free-mode export, this list is not reduced to one activity per type, so it
            // can differ from what ExportAudio actually exports for the topic.
            Collection<ActivityInformation> activities = BoExportMedia.Instance.GetActivitiesByTopicForExport(topicId, levelId);
            return GetAudioActivities(activities);
        }

        /// <summary>
		/// Internal method to get the audio activities in a full collection
		/// </summary>
		/// <param name="activities">Collection of the activities to filter</param>
		/// <returns>List of the audio activities of the theme.</returns>
        private  Collection<ActivityInformation> GetAudioActivities(Collection<ActivityInformation> activities)
        {
            // A null input gives an empty list. Otherwise the input order is kept, including
            // several activities of one type.
            Collection<ActivityInformation> activitiesList = new Collection<ActivityInformation>();
            
            if (activities != null)
            {
                foreach (ActivityInformation information in activities)
                {
                	// The nine accepted types are exactly those GetSoundsList has a case for. In
                	// the default branch, continue just moves on to the next activity.
                	switch(information.Type)
                	{
                        //audio activities
                        case ActivityType.RepeatAfter1:
                        case ActivityType.RepeatAfter2:
                        case ActivityType.RepeatAfter3:
                        case ActivityType.RepeatAfter4:
                        case ActivityType.PronunciationSentence:
                        case ActivityType.Recorder:
                        case ActivityType.Dictation:
                        case ActivityType.RepeatAfterVideoSupport:
                        case ActivityType.Forum:
							activitiesList.Add(information);
							break;
                            
                        //all other activities are not audio ones
						default:
                            continue;
					}
                }
            }

            return activitiesList; 
        } 
    }
}
