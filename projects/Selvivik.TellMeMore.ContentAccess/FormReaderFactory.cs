/*
 * Parses a sentence id string to decide which contextual form reader to build. A three-part id of
 * the form content_type_parent is split on underscores. The middle part selects the reader class,
 * which gets the first part as its own id and the last part as its parent. A '%' in the parent
 * part forces a PronunciationWord reader built from the whole id, whatever the type. A one-part id
 * is accepted only when characters 8 to 11 parse to PronunciationSentenceFile. Every other shape
 * ends in ContentMappingException.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.ContentAccess.Activities;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Exceptions;

namespace Selvivik.TellMeMore.ContentAccess
{
    /// <summary>
    /// A stateless static class whose only member is GetFormReader.
    /// </summary>
    public static class FormReaderFactory
    {
        /// <summary>
        /// Returns an IContextualFormReader corresponding to the sentence identifier given in the parameter.
        /// </summary>
        /// <param name="sentenceId">Sentence identifier.</param>
        /// <param name="translationLanguages">The translation languages of the hints.</param>
        /// <returns>A form reader corresponding to the type of the exercices.</returns>
        public static IContextualFormReader GetFormReader(SelvivikId sentenceId, Collection<string> translationLanguages)
        {
            // A null id and an id whose string form is null both end at the "Sentence ID is null"
            // exception below.
            if (sentenceId != null && sentenceId.ToString() != null)
            {
                //Get the value to compare it easily later (as the SelvivikId is made to have 1 value only !!!)
                string contentId = sentenceId.ToString();

                ActivityType toReturn;

                SelvivikId crossWordsId;
                SelvivikId parentActivityId;

                // For example, "A_7_B" splits into three parts: "A" becomes the reader's id, 7 is
                // cast to ActivityType, and "B" becomes the parent id. A string with no underscore
                // gives one part.
                string[] oldId = contentId.Split('_');
                if (oldId.Length == 3)
                {
                    crossWordsId = new SelvivikId(oldId[0]);
                    int intActivityType = 0;
                    // TryParse accepts any integer, and the cast below does not check that it
                    // names an ActivityType member. Undefined values therefore reach the default
                    // case.
                    if (int.TryParse(oldId[1], out intActivityType))
                    {
                        toReturn = (ActivityType)intActivityType;
                        parentActivityId = new SelvivikId(oldId[2]);
                        // This check runs before the switch, so a parent containing '%' always
                        // yields a PronunciationWord over the full sentenceId, even when the
                        // middle part names another type.
                        if (parentActivityId.ToString().Contains("%"))
                        {
                            return new PronunciationWord(sentenceId, translationLanguages);
                        }

                        // Each reader gets the first segment as its id, the caller's languages and
                        // the parsed parent id. The cases mirror
                        // ContentReaderFactory.GetActivityReader with the null replaced by the
                        // parent.
                        switch (toReturn)
                        {
                            case ActivityType.WordOrderWithoutReco:
                                return new WordOrderWithoutReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.WordOrderWithReco:
                                return new WordOrderWithReco(crossWordsId, translationLanguages,parentActivityId);

                            case ActivityType.DialogueComprehensionWithoutReco:
                                return new DialogueComprehensionWithoutReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.DialogueComprehensionWithReco:
                                return new DialogueComprehensionWithReco(crossWordsId, translationLanguages,parentActivityId);

                            case ActivityType.DialogueExpressionWithoutReco:
                                return new DialogueExpressionWithoutReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.DialogueExpressionWithReco:
                                return new DialogueExpressionWithReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.WordAssociation:
                                return new WordAssociation(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.PronunciationSentence:
                                return new PronunciationSentence(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.PronunciationPhoneme:
                                return new PronunciationPhoneme(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.SentencePractice:
                                return new SentencePractice(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.GrammarPractice:
                                return new GrammarPractice(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.TextTransformation:
                                return new TextTransformation(crossWordsId, translationLanguages, parentActivityId);

                            // The last argument picks the crossword variant: 0 for audio diffusion
                            // and 1 for translation, as in ContentReaderFactory.
                            case ActivityType.CrosswordsAudioDiffusion:
                                return new CrossWords(crossWordsId, translationLanguages, parentActivityId, 0);

                            case ActivityType.CrosswordsTranslation:
                                return new CrossWords(crossWordsId, translationLanguages, parentActivityId, 1);

                            case ActivityType.RightWordWithReco:
                                return new RightWordWithReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.RightWordWithoutReco:
                                return new RightWordWithoutReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.MysteryPhrase:
                                return new MysteryPhrase(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.Dictation:
                                return new Dictation(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.FillInTheBlanks:
                                return new FillInTheBlanks(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.FreeDialogue:
                                return new FreeDialogue(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.Patchwork:
                                return new Patchwork(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.MediumWordAssociationWithReco:
                                return new MediumWordAssociationWithReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.MediumWordAssociationWithoutReco:
                                return new MediumWordAssociationWithoutReco(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.Riddle:
                                return new Riddle(crossWordsId, translationLanguages, parentActivityId);
                            // Writing and PronunciationWord take no parent, so the third segment
                            // is parsed but not used for them.
                            case ActivityType.Writing:                          
                                return new Writing(crossWordsId, translationLanguages);
                            
                            // The video question's sentences carry the VideoQuestion type (Question.GetSubActivity).
                            case ActivityType.VideoQuestion:
                            case ActivityType.Question:
                                return new Question(crossWordsId, translationLanguages, parentActivityId);
                            case ActivityType.VideoSupport:
                                return new VideoSupport(crossWordsId, translationLanguages, parentActivityId);
                            case ActivityType.RolePlayingVideoSupport:
                                return new RolePlayingVideoSupport(crossWordsId, translationLanguages, parentActivityId);
                            case ActivityType.RolePlayingDubbing:
                                return new RolePlayingDubbing(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.PronunciationWord:
                                return new PronunciationWord(crossWordsId, translationLanguages);

                            case ActivityType.Glossary:
                                return new Glossary(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.WordAndThemes:
                                return new WordAndThemes(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.WordAndFunctions:
                                return new WordAndFunctions(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.MapPlacement:
                                return new MapPlacement(crossWordsId, translationLanguages, parentActivityId);

                            // Cultural Themes
                            case ActivityType.CulturalCards:
                                return new CulturalCards(crossWordsId, translationLanguages, parentActivityId, true);

                            case ActivityType.CulturalCard:
                                return new CulturalCards(crossWordsId, translationLanguages, parentActivityId, false);

                            case ActivityType.Maps:
                                return new Maps(crossWordsId, translationLanguages, parentActivityId, Activities.Maps.Mode.Library);

                            case ActivityType.Map:
                                return new Maps(crossWordsId, translationLanguages, parentActivityId, Activities.Maps.Mode.Guided);

                            // Mixed word
							case ActivityType.MixedWordsAudioDiffusion:
							case ActivityType.MixedWordsText:
                                // The parsed type is passed through so MixedWords can tell the
                                // audio-diffusion variant from the text variant.
                                return new MixedWords(crossWordsId, translationLanguages, parentActivityId, toReturn);

                            // Also reached by types with no case here, such as ConjugatedVerbs,
                            // GrammarLink and GrammarExplanation, which ContentReaderFactory does
                            // handle.
                            default:
                                throw new ContentMappingException("There is no mapping for activity type: " + toReturn.ToString());
                        }
                    }
                    else
                    {
                        // The middle segment is not an integer, for example "A_x_B".
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                    }
                }
                else if (oldId.Length == 1)
                {
                    int intActivityType = 0;
                    // Reads the four characters at indices 8 to 11 as the activity type. An id
                    // shorter than 12 characters makes Substring throw ArgumentOutOfRangeException
                    // instead of ContentMappingException.
                    if (int.TryParse(oldId[0].Substring(8, 4), out intActivityType))
                    {
                        // Only PronunciationSentenceFile is accepted for one-part ids; any other
                        // parsed number is rejected below.
                        if (intActivityType == (int)ActivityType.PronunciationSentenceFile)
                        {
                            // Here the '%' is searched for in the whole id, because a one-part id
                            // has no separate parent segment.
                            if (sentenceId.ToString().Contains("%"))
                            {
                                return new PronunciationWord(sentenceId, translationLanguages);
                            }
                            // A one-part id carries no parent, so null is passed.
                            return new PronunciationSentenceFile(sentenceId, translationLanguages, null);
                        }
                        else
                        {
                            throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                        }
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                    }
                }
                else
                {
                    // Reached by ids with two parts or more than three, for example "A_B" or
                    // "A_1_B_C".
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                }

            }
            else
            {
                // Raised before any parsing, so callers get ContentMappingException, not
                // NullReferenceException, for a missing id.
                throw new ContentMappingException("Sentence ID is null");
            }
        }
    }
}
