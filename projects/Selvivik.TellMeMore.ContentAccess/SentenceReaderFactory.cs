/*
 * Builds an ISentenceReader from a sentence id string, using the same parsing rules as
 * FormReaderFactory.GetFormReader. A three-part id content_type_parent is split on underscores.
 * The numeric middle part picks the reader class, which gets the first part as its id and the last
 * part as its parent. A one-part id must have PronunciationSentenceFile in characters 8 to 11.
 * Unlike the form factory, no '%' check is made anywhere, and a smaller set of activity types is
 * mapped. Every unsupported shape or type ends in ContentMappingException.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.ContentAccess.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.ContentAccess.Exceptions;

namespace Selvivik.TellMeMore.ContentAccess
{
    /// <summary>
    /// Internal, so only code in this assembly can create sentence readers through it.
    /// </summary>
    internal static class SentenceReaderFactory
    {
        #region Public methods

        /// <summary>
        /// Returns an ISentenceReader corresponding to the sentence identifier given in the parameter.
        /// </summary>
        /// <param name="sentenceId">Sentence identifier.</param>
        /// <param name="translationLanguages">The translation languages of the hints.</param>
        /// <returns>A sentence reader corresponding to the type of the exercices.</returns>
        public static ISentenceReader GetSentenceReader(SelvivikId sentenceId, Collection<string> translationLanguages)
        {
            // A null id and an id whose string form is null both end at the "Sentence ID is null"
            // exception.
            if (sentenceId != null && sentenceId.ToString() != null)
            {
                //Get the value to compare it easily later (as the SelvivikId is made to have 1 value only !!!)
                string contentId = sentenceId.ToString();

                ActivityType toReturn;

                SelvivikId crossWordsId;
                SelvivikId parentActivityId;

                // For example, "A_7_B" yields "A" as the reader id, 7 as the type number and "B"
                // as the parent id.
                string[] oldId = contentId.Split('_');
                if (oldId.Length == 3)
                {
                    crossWordsId = new SelvivikId(oldId[0]);
                    int intActivityType = 0;
                    // Any integer parses, and the cast does not validate it, so unknown numbers
                    // reach the default case.
                    if (int.TryParse(oldId[1], out intActivityType))
                    {
                        toReturn = (ActivityType)intActivityType;
                        parentActivityId = new SelvivikId(oldId[2]);
                        // There is no '%' check before this switch. PronunciationSentence,
                        // PronunciationWord, Glossary and VideoQuestion have no case here, so they
                        // reach the default, while the form factory maps them.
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

                            case ActivityType.PronunciationPhoneme:
                                return new PronunciationPhoneme(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.SentencePractice:
                                return new SentencePractice(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.GrammarPractice:
                                return new GrammarPractice(crossWordsId, translationLanguages, parentActivityId);

                            case ActivityType.TextTransformation:
                                return new TextTransformation(crossWordsId, translationLanguages, parentActivityId);

                            // 0 selects the audio-diffusion crossword and 1 the translation
                            // crossword.
                            case ActivityType.CrosswordsAudioDiffusion:
                                return new CrossWords(crossWordsId, translationLanguages, parentActivityId,0);

                            case ActivityType.CrosswordsTranslation:
                                return new CrossWords(crossWordsId, translationLanguages, parentActivityId,1);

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
                            // Writing takes no parent, so the parsed third segment is ignored for
                            // this type.
                            case ActivityType.Writing:
                                return new Writing(crossWordsId, translationLanguages);
                            
                            case ActivityType.Question:
                                return new Question(crossWordsId, translationLanguages, parentActivityId);
                            case ActivityType.VideoSupport:
                                return new VideoSupport(crossWordsId, translationLanguages, parentActivityId);
                            case ActivityType.RolePlayingVideoSupport:
                                return new RolePlayingVideoSupport(crossWordsId, translationLanguages, parentActivityId);
                            case ActivityType.RolePlayingDubbing:
                                return new RolePlayingDubbing(crossWordsId, translationLanguages, parentActivityId);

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
                                // The parsed type is forwarded so one MixedWords class can serve
                                // both variants.
                                return new MixedWords(crossWordsId, translationLanguages, parentActivityId, toReturn);
								

                            // Thrown for any parsed type without a case above, whether or not it
                            // is a defined ActivityType member.
                            default:
                                throw new ContentMappingException("There is no mapping for activity type: " + toReturn.ToString());
                        }
                    }
                    else
                    {
                        // The middle segment did not parse as an integer.
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                    }
                }
                else if (oldId.Length == 1)
                {
                    int intActivityType = 0;
                    // Characters 8 to 11 hold the type number. A shorter id makes Substring throw
                    // ArgumentOutOfRangeException instead of ContentMappingException.
                    if (int.TryParse(oldId[0].Substring(8, 4), out intActivityType))
                    {
                        if (intActivityType == (int)ActivityType.PronunciationSentenceFile)
                        {
                            // Always a PronunciationSentenceFile with no parent, even when the id
                            // contains '%'.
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
                    // Ids with two parts or more than three parts land here.
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId);
                }

            }
            else
            {
                // Raised before any parsing is attempted.
                throw new ContentMappingException("Sentence ID is null");
            }
        }
        #endregion Public methods
    }
}
