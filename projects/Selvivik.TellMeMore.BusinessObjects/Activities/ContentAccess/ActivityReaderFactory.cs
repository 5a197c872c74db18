/*
 * Routes a request for an activity reader to one of two factories, chosen only by the activity
 * type, and passes the id, type and translation languages through unchanged. The selection is
 * stateless: each call runs the switch again. The free-mode glossary reader calls back into this
 * method with the Glossary type to get its inner reader, so that request takes the content-layer
 * path. Types outside both groups throw instead of returning null, so callers never receive a
 * missing reader.
 */
using System;
using System.Collections.ObjectModel;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.Types;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess
{
    public static class ActivityReaderFactory
    {
        /// <summary>
        /// Content-defined activity types are read by the content layer; the key vocabulary, key
        /// grammar and free-mode glossary types are built in this business layer on top of it.
        /// </summary>
        public static IActivityReader GetActivityReader(SelvivikId activityId, ActivityType typeOfActivity, Collection<string> translationLanguages)
        {
            // The case lists in the two groups must not overlap, because C# forbids duplicate case
            // labels, so each activity type belongs to exactly one factory.
            switch (typeOfActivity)
            {
                case ActivityType.TrueFalse:
                case ActivityType.MultipleChoice:
                case ActivityType.LetterChoice:
                case ActivityType.Phonetics:
                case ActivityType.ConjugateSentence:
                case ActivityType.ConjugateVerb:
                case ActivityType.ConjugateExercise:
                case ActivityType.LinkWords:
                case ActivityType.LinkSounds:
                case ActivityType.LinkSoundsToGraphemes:
                case ActivityType.LinkSoundsToWords:
                case ActivityType.LinkGraphemesToSounds:
                case ActivityType.Locate:
                case ActivityType.LocateMultipleChoice:
                case ActivityType.LocateWord:
                case ActivityType.LocateWords:
                case ActivityType.LocateFacet:
                case ActivityType.LocateFacetOutOfMultipleChoiceAnswerSentence:
                case ActivityType.RestoreWord:
                case ActivityType.VocabularyContext:
                case ActivityType.FormsAmbiguity:
                case ActivityType.FullTranscriptionRead:
                case ActivityType.FullTranscriptionListen:
                case ActivityType.FullTranscriptionListenAndRead:
                case ActivityType.WordsAmbiguity:
                case ActivityType.TranscriptionExercise:
                case ActivityType.ClozeQuiz:
                // Glossary must stay in this group, because the free-mode glossary reader requests
                // a Glossary reader through this method and casts the result to the content
                // glossary interface. Moving Glossary to the business group would send that
                // request to the business factory.
                case ActivityType.Glossary:
                case ActivityType.ViewOnlyGlossary:
                case ActivityType.Library:
                case ActivityType.GrammarExplanations:
                case ActivityType.G2PDrill:
                case ActivityType.TableOfContent:
                case ActivityType.WordOrder:
                case ActivityType.SentenceOrder:
                case ActivityType.FillInTheBlanks:
                case ActivityType.Dictation:
                case ActivityType.Crossword:
                case ActivityType.WordHunt:
                case ActivityType.Hangman:
                case ActivityType.PictureWord:
                case ActivityType.DialogueCompletion:
                case ActivityType.PronunciationExercise:
                case ActivityType.WordOrderWithoutReco:
                case ActivityType.WordOrderWithReco:
                case ActivityType.DialogueComprehensionWithoutReco:
                case ActivityType.DialogueComprehensionWithReco:
                case ActivityType.DialogueExpressionWithoutReco:
                case ActivityType.DialogueExpressionWithReco:
                case ActivityType.WordAssociation:
                case ActivityType.PronunciationSentence:
                case ActivityType.PronunciationPhoneme:
                case ActivityType.SentencePractice:
                case ActivityType.GrammarPractice:
                case ActivityType.TextTransformation:
                case ActivityType.CrosswordsAudioDiffusion:
                case ActivityType.CrosswordsTranslation:
                case ActivityType.RightWordWithReco:
                case ActivityType.RightWordWithoutReco:
                case ActivityType.MysteryPhrase:
                case ActivityType.FreeDialogue:
                case ActivityType.Patchwork:
                case ActivityType.MediumWordAssociationWithReco:
                case ActivityType.MediumWordAssociationWithoutReco:
                case ActivityType.Riddle:
                case ActivityType.Writing:
                case ActivityType.Question:
                case ActivityType.VideoSupport:
                case ActivityType.RolePlayingVideoSupport:
                case ActivityType.RolePlayingDubbing:
                case ActivityType.ConjugatedVerbs:
                case ActivityType.GrammarLink:
                case ActivityType.GrammarExplanation:
                case ActivityType.PronunciationWord:
                case ActivityType.WordAndThemes:
                case ActivityType.WordAndFunctions:
                case ActivityType.MapPlacement:
                case ActivityType.CulturalCards:
                case ActivityType.CulturalCard:
                case ActivityType.Maps:
                case ActivityType.Map:
                case ActivityType.MixedWordsAudioDiffusion:
                case ActivityType.MixedWordsText:
                // The case labels above have no statements of their own, so control passes through
                // to this single return and all of them share it.
                return ContentReaderFactory.GetActivityReader(activityId, typeOfActivity, translationLanguages);
                case ActivityType.KeyVocabulary:
                case ActivityType.KeyGrammarExplanations:
                case ActivityType.FreeModeGlossary:
                    // Only these three types reach the business factory, and it receives the same
                    // arguments as the content factory would.
                    return BusinessReaderFactory.GetActivityReader(activityId, typeOfActivity, translationLanguages);

                // Any activity type not listed above throws, so a new type must be added to one of
                // the two groups.
                default:
                    // ToString gives the enum member name, or the raw number for a value that is
                    // not defined in the enum, so the message still identifies the type that was
                    // passed in.
                    throw new NotSupportedException("ActivityFactory has not been defined for activity " + typeOfActivity.ToString());
            }
        }
    }
}
