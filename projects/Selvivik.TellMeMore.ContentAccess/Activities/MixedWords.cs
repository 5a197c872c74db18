/*
 * Maps a word-grid content object into business objects for a mixed-words exercise, in either a
 * text or an audio-diffusion variant chosen by the type given to the constructor. The constructor
 * trims the activity id and calls GenerateContentObject before any reader method runs, and every
 * reader then works from ContentObject cast to AIWordsGrid. GetActivity builds the activity header
 * and its links, and GetSubActivity builds the word list and the letter grid as one string per
 * row. The sentence and contextual-form readers treat the sentence id as a decimal index into the
 * grid's words and expose that word's glossary slices as forms numbered by their position.
 */
using System;
using System.Globalization;
using System.Text;
using ConjugationLibrary;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MixedWords;
using Selvivik.TellMeMore.BusinessData.Content.MixedWordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessData.Content.MixedWordsText;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.DataAccess.Export;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
using GlossaryLink = Selvivik.EditorialContent.Exploitation.GlossaryLink;
using Link = Selvivik.EditorialContent.Exploitation.Link;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using Slice = Selvivik.EditorialContent.Exploitation.Slice;
using Word = Selvivik.EditorialContent.Exploitation.Word;
using static Selvivik.TellMeMore.Paths;
using TextOrientation = Selvivik.EditorialContent.Exploitation.Enumerations.TextOrientation;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
	/// <summary>
	/// One instance serves one activity and, optionally, one word of its grid (the sentence id), so
	/// every reader method depends on the values captured by the constructor.
	/// </summary>
	internal sealed class MixedWords: Core, IMixedWords, Selvivik.TellMeMore.BusinessData.Content.ContentAccess.IActivityReader, IContextualFormReader, ISentenceReader
	{
        /// <summary>
        /// Holds at most the first 20 characters of the id passed in; its first two characters are
        /// the discipline code used for the language lookups in GetActivity.
        /// </summary>
        private SelvivikId _activityId;
        private System.Collections.ObjectModel.Collection<string> _translationLanguages;
        /// <summary>
        /// Expected to hold a non-negative integer in text form, which GetSentenceFromId uses as an
        /// index into the grid's Words list.
        /// </summary>
        private SelvivikId _sentenceId;
        /// <summary>
        /// Only MixedWordsAudioDiffusion is tested; any other value produces the text variants of
        /// the activity and sub-activity.
        /// </summary>
        private ActivityType _type;

        internal MixedWords(SelvivikId activityId, System.Collections.ObjectModel.Collection<string> translationLanguages, SelvivikId sentenceId, ActivityType type)
		{
            // Substring throws if the incoming id has fewer than 20 characters, so a shorter id
            // fails during construction.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            _type = type;
			// Runs here so that ContentObject is prepared before any interface method reads it.
			GenerateContentObject(_activityId);
		}				
		
		#region IActivityReader Members

		Activity Selvivik.TellMeMore.BusinessData.Content.ContentAccess.IActivityReader.GetActivity()
        {
			try
			{
                ActivityMixedWords activity;
                // The concrete type chosen here decides which business subclass callers receive;
                // both share the ActivityMixedWords base, so the rest of the method fills them the
                // same way.
                if (_type == ActivityType.MixedWordsAudioDiffusion)
                {
                    activity = new ActivityMixedWordsAudioDiffusion();
                }
                else
                {
                    activity = new ActivityMixedWordsText();
                }
            
                // After the constructor's truncation, the length is 20 whenever the id was valid,
                // so this branch is the normal path; the error branches below are caught by the
                // general handler at the end and wrapped again in a second
                // ContentMappingException.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
				{
                    // Both the recognition language and the course culture are derived from the
                    // same two-character prefix of the id.
                    activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null || _activityId.ToString() == null) 
                {
                    throw new ContentMappingException("Activity Id is null");
                }
                else 
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Exactly one sub-activity is reported, which matches GetSubActivity building a
                // single grid whatever index it receives.
                activity.NumberOfSubActivities = 1;
                activity.NumberOfItems = ContentObject.NumberOfItems;

                foreach (Link link in ContentObject.Links)
                {
                   	// Grammar links need the translation languages to be resolved, so they use a
                   	// separate helper; every other link type keeps its own activity type.
                   	if (link.ActivityType == EditorialContent.Exploitation.Enumerations.ActivityType.Grammar)
                    {
                    	Core.AddGrammarLink(
                            activity.Links,
                            link.ActivityId,
                            link.SubActivityItemId,
                            _translationLanguages);
                   	}
                    else
                    {
                        Core.AddActivityLinks(
                            activity.Links,
                            link.ActivityId,
                           	link.SubActivityItemId,
                           	link.ActivityType);
                    }
				}

				return activity;
			}
			catch (InvalidCastException e)
			{
				throw new ContentMappingException(
					"Cast error while mapping the content to the business classes",
					e);
			}
			catch (Exception ex)
			{
				// Any other failure, including the ContentMappingException thrown above, is
				// wrapped so callers see a single exception type.
				throw new ContentMappingException(
					"Error while mapping the content to the business classes",
					ex);
			}
		}

        /// <summary>
        /// Return the SubActivity.
        /// </summary>
        /// <param name="subActivityIndex">number of the subactivity.</param>
        /// <returns>The subactivity.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1814:PreferJaggedArraysOverMultidimensional", Justification = "The multidimensional array does not waste space.")]
        Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity Selvivik.TellMeMore.BusinessData.Content.ContentAccess.IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // Appended to the activity id, to each word's sentence id and nowhere else; for
                // example a 20-character id gives a 22-character sub-activity id ending in "50".
                int subActivityType = 50;
                
                SubActivityMixedWords subActivityMixedWords;
                if (_type == ActivityType.MixedWordsAudioDiffusion)
                {
                    subActivityMixedWords = new SubActivityMixedWordsAudioDiffusion();
                }
                else
                {
                    subActivityMixedWords = new SubActivityMixedWordsText();
                }

                subActivityMixedWords.ActivityId =
                    new SelvivikId(_activityId.ToString() + subActivityType);
                // The index is only stored on the result; the grid content is the same for every
                // index.
                subActivityMixedWords.Index = subActivityIndex;
                subActivityMixedWords.Title = ContentObject.Title.Text;

                int index = 0;
                // The cast fails with InvalidCastException if the content object is not a word
                // grid; that exception is reported through the cast-error handler below.
                int size = ((AIWordsGrid)ContentObject).Size;
                // The grid is square; cells that no word letter or grid letter writes keep the
                // default '\0' character.
                char[,] content = new char[size, size];

                foreach (Word word in ((AIWordsGrid)ContentObject).Words)
                {
                    Selvivik.TellMeMore.BusinessData.Content.Crosswords.Word businessWord =
                        new Selvivik.TellMeMore.BusinessData.Content.Crosswords.Word();

                    businessWord.Column = word.Column;
                    businessWord.Line = word.Line;
                    businessWord.Length = word.Length;
                    businessWord.OrientationOfText = (Selvivik.TellMeMore.BusinessData.Content.Global.TextOrientation)word.Orientation;
                    // Each word's information gets an id of the form activityId_50_n, where n is
                    // the word's zero-based position in Words.
                    businessWord.WordInformation = GetBusinessSentence(
                        _activityId,
                        word.WordInfos,
                        _activityId + "_" + subActivityType + "_" + index,
                        false,_translationLanguages);
                    subActivityMixedWords.Words.Add(businessWord);
                    // Offset of the current letter from the word's starting cell; the first letter
                    // is written at (Line, Column) itself.
                    int currentLength = 0;

                    //Updating the content string
                    foreach (char wordLetter in word.WordInfos.Text.ToCharArray())
                    {
                        switch (word.Orientation)
                        {
                            case TextOrientation.DiagBackward:
                                content[word.Line - currentLength, word.Column + currentLength] = wordLetter;
                                break;
                            case TextOrientation.DiagForward:
                                content[word.Line - currentLength, word.Column - currentLength] = wordLetter;
                                break;
                            case TextOrientation.DownDiag:
                                content[word.Line - currentLength, word.Column] = wordLetter;
                                break;
                            case TextOrientation.Left:
                                content[word.Line, word.Column + currentLength] = wordLetter;
                                break;
                            case TextOrientation.Right:
                                content[word.Line, word.Column - currentLength] = wordLetter;
                                break;
                            case TextOrientation.UpBackward:
                                content[word.Line + currentLength, word.Column + currentLength] = wordLetter;
                                break;
                            case TextOrientation.UpForward:
                                content[word.Line + currentLength, word.Column - currentLength] = wordLetter;
                                break;
                            case TextOrientation.UpperDiag:
                                content[word.Line + currentLength, word.Column] = wordLetter;
                                break;
                        }
                        currentLength++;
                    }

                    ++index;
                }

                // Putting grid letters into the array
                foreach (GridLetter letter in ((AIWordsGrid)ContentObject).GridLetters)
                {
                    content[letter.Line, letter.Column] = letter.Letter;
                }

                // Turns each line index i into one string of exactly size characters, read by
                // increasing column, so GridLetters[i][j] equals content[i, j].
                for (int i = 0; i < size; i++)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int j = 0; j < size; j++)
                    {
                        sb.Append(content[i, j]);
                    }
                    subActivityMixedWords.GridLetters.Add(sb.ToString());
                }

                return subActivityMixedWords;
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException(
                    "Cast error while mapping the content to the business classes",
                    e);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException(
                    "Error while mapping the content to the business classes",
                    ex);
            }
        }
			
		#endregion

        #region IContextualFormReader Members
        
        System.Collections.ObjectModel.Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                System.Collections.ObjectModel.Collection<ContextualFormPosition> result =
                       new System.Collections.ObjectModel.Collection<ContextualFormPosition>();
                
                Sentence sentence;
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int i = 0;

                // A sentence without glossary slices yields an empty collection rather than an
                // error.
                if (sentence.Slices.ContainsKey(SliceType.Glossary))
                {
                    // Each slice is cast to GlossaryLink; a slice of another type raises
                    // InvalidCastException, which is wrapped below.
                    foreach (GlossaryLink slice in ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices)
                    {
                        Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition contextualFormPosition =
                            new Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition();
                        contextualFormPosition.BeginIndex = slice.IndexStart;
                        contextualFormPosition.EndIndex = slice.IndexEnd;
                        // The form id is the slice's zero-based position written with invariant
                        // digits, for example "0", "1", "2"; the other contextual-form readers
                        // parse it back into that position.
                        contextualFormPosition.FormId = new SelvivikId(i.ToString(
                            System.Globalization.CultureInfo.InvariantCulture));
                        result.Add(contextualFormPosition);
                        ++i;
                    }
                }

                return result;
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException(
                    "Cast error while mapping the content to the business classes",
                    e);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException(
                    "Error while mapping the content to the business classes", 
                    ex);
            }
        }

        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Sentence sentence;
                
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int formNumber = 0;
                
                // The form id must parse as an integer, because it is the position that
                // GetPositionsOfContextualForms assigned to the slice.
                if (!int.TryParse(formId.ToString(), out formNumber))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // Passes both the parsed position and the original form id, along with the
                // activity, sentence, languages and type, to the shared helper that builds the
                // form.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, formNumber, _translationLanguages, _type);
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException(
                    "Cast error while mapping the content to the business classes",
                    e);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException(
                    "Error while mapping the content to the business classes", 
                    ex);
            }
        }

        /// <summary>
        /// Unlike the other readers, this method has no try block, so its ContentMappingException
        /// and any other exception reach the caller unwrapped.
        /// </summary>
        GlossaryLink Selvivik.TellMeMore.ContentAccess.Interfaces.IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            Sentence sentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int formNumber = 0;

            if (!int.TryParse(formId.ToString(), out formNumber))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The checks run in order, so the slice list is only counted after the glossary entry
            // has been found and shown to be non-null.
            if (sentence.Slices.ContainsKey(SliceType.Glossary)
                && ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices != null
                && ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices.Count > formNumber)
            {
                return (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices[formNumber];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }
        #endregion

        #region ISentenceReader Members

        /// <summary>
        /// Get the sentence.
        /// </summary>
        public Sentence GetContentSentence()
        {
            // Calls GetSentenceFromId directly, without the null check on the sentence id that the
            // contextual-form readers perform first.
            return GetSentenceFromId(_sentenceId);
        }

        /// <summary>
        /// Gets the sentence for id.
        /// </summary>
        /// <param name="sentenceId">The sentence id.</param>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            int index = 0;
            // For example, a sentence id of "2" selects the WordInfos of the third word in the
            // grid; text that does not parse as an integer throws ContentMappingException, and an
            // index beyond the list throws from the list itself.
            if (int.TryParse(sentenceId.ToString(), out index))
            {
                return ((AIWordsGrid)ContentObject).Words[index].WordInfos;
            }
            throw new ContentMappingException("Error while mapping the Dictation: invalid sentence ID");
        }

        #endregion
	}
}
