/*
 * Maps a word-pronunciation activity id to business objects: the activity, its single
 * sub-activity, the position of the word and its glossarized contextual form. Two id shapes are
 * handled. When characters 8 to 11 equal the four-digit LearningWordPronunciation type code,
 * characters 12 to 19 hold a neutral form number, which is read from the glossary of the course
 * culture taken from the first two characters. Otherwise the id must split on '%' into exactly two
 * parts, and the work passes to another IContextualFormReader obtained from FormReaderFactory. The
 * only state is the id and the translation languages given at construction, and no member changes
 * them.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Content;

using Selvivik.EditorialContent.Exploitation;

using GlossaryNeutralFormEx = Selvivik.TellMeMore.BusinessData.Content.Global.NeutralForm;
using ExploitationGlossaryNeutralForm = Selvivik.EditorialContent.Exploitation.GlossaryClasses.NeutralForm;
using ExploitationGlossarySound = Selvivik.EditorialContent.Exploitation.GlossaryClasses.Sound;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationWord;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
	/// <summary>
	/// All members are explicit interface implementations, so callers reach them only through an
	/// IPronunciationWord, IActivityReader or IContextualFormReader reference.
	/// </summary>
	internal sealed class PronunciationWord : IPronunciationWord, IActivityReader, IContextualFormReader
	{
		/// <summary>
		/// Parsed by position in every member; the glossary shape needs at least 20 characters, or
		/// Substring throws and the error is wrapped.
		/// </summary>
		private SelvivikId _activityId;
		/// <summary>
		/// The reference is kept as given, so later changes by the caller are visible here. It is
		/// passed on to delegated form readers and to Core.GetTranslationsForGlossary.
		/// </summary>
		private Collection<String> _translationLanguages;

		internal PronunciationWord(SelvivikId activityId, Collection<String> translationLanguages)
        {
            _activityId = activityId;
            _translationLanguages = translationLanguages;
        }

		#region IActivityReader Members

		//get infos about the activity
		Activity IActivityReader.GetActivity()
		{
			try
			{
				ActivityPronunciationWord activity = new ActivityPronunciationWord();

                // Only the first two characters, the discipline id, are used here; they give both
                // the recognition language and the course culture. A 19-character id falls to the
                // else branch.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length >= 20)
                {
                    activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // This exception, like the one below, is caught by the handlers at the end of
                    // the method and rewrapped, so the caller sees it as the inner exception.
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }

                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

				// These counts are fixed at one, matching GetSubActivity, which builds the same
				// single sub-activity whatever index it receives.
				activity.NumberOfSubActivities = 1;
				activity.NumberOfItems = 1;

				return (activity);
			}
			catch (InvalidCastException c)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes",c);
			}
			catch (Exception e)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes",e);
			}
		}

		//get subActivity with a specified index
		//item indices are 0 based
		SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
		{
            // Written in decimal into the sentence id of the glossary branch, giving ids of the
            // form "<first 20 characters>_13_0".
            const int LETTER_ACTIVITY_TYPE = 13;
			try
			{
				SubActivityPronunciationWord subAct = new SubActivityPronunciationWord();
				subAct.ActivityId = _activityId;
				subAct.Index = subActivityIndex;

				// The enum value is formatted with leading zeros to four digits, so a value of 7
				// would compare as "0007" against characters 8 to 11.
				if (_activityId.ToString().Substring(8, 4) == string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0000}", (int)EditorialContent.Exploitation.Enumerations.ActivityType.LearningWordPronunciation))
				{
					// Get neutralFormId
					int neutralFormId = 0;
					// The eight characters after the type code must parse as an integer; for
					// example "00000042" gives 42.
					if(!Int32.TryParse(_activityId.ToString().Substring(12, 8), out neutralFormId))
					{
						throw new ContentMappingException("Invalid neutral form id in WordPronunciation activity mapping.");
					}

					// Note: GlossaryActivities now have differents ids with their associated profile so we need to retrieve the appropriate id
					SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

					// Get neutralForm
					ExploitationGlossaryNeutralForm neutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, neutralFormId); // Attention ! L'identifiant est une clé composée de l'identifiant de l'activité et de l'identifiant de la forme neutre

					// Sound
					ExploitationGlossarySound exploitationGlossarySound = null;
					// A neutral form with no positive sound id gets no audio, no graph and no oral
					// transcription; only the written form is set.
					if(neutralForm.IdSound > 0)
					{
						exploitationGlossarySound = GlossaryAccess.GetGlossarySound(glossaryActivityId, neutralForm.IdSound);

						if(exploitationGlossarySound != null)
						{
							subAct.AudioGraph.GraphData = exploitationGlossarySound.CurvesData;
							subAct.Sentence.Audio.MediumType = MediumType.Sound;
							// The medium id is built from the first 20 characters only, so
							// anything after them in the activity id does not affect the
							// reference.
							subAct.Sentence.Audio.Reference = Core.GetMediumIdForPresentation(new SelvivikId(_activityId.ToString().Substring(0,20)), exploitationGlossarySound.Id, EditorialContent.Exploitation.Enumerations.ActivityType.LearningWordPronunciation, EditorialContent.Exploitation.Enumerations.MediumType.Sound);
						}
					}

					// The subActivityIndex argument plays no part in this id, so every index
					// yields the same sentence.
					subAct.Sentence.Id = new SelvivikId(_activityId.ToString().Substring(0,20) + "_" + LETTER_ACTIVITY_TYPE + "_0");

					subAct.Sentence.Transcriptions.Add(TranscriptionType.WrittenForm, neutralForm.Writing);

					// The oral form is added only when a sound was found and carries a
					// Transcription entry.
					if(exploitationGlossarySound != null && exploitationGlossarySound.Transcriptions.ContainsKey(EditorialContent.Exploitation.Enumerations.TranscriptionType.Transcription))
					{
						subAct.Sentence.Transcriptions.Add(TranscriptionType.OralForm, (string)exploitationGlossarySound.Transcriptions[EditorialContent.Exploitation.Enumerations.TranscriptionType.Transcription]);
					}
				}
				else
				{
					// Empty entries are dropped, so "A%%B" still gives two parts, while "A%B%C" or
					// an id with no '%' ends in the exception below.
					String[] words = _activityId.ToString().Split(new Char[] {'%'},StringSplitOptions.RemoveEmptyEntries);
					if(words.Length == 2)
					{
						// The first part identifies the reader that owns the form and the second
						// part the neutral form inside it.
						IContextualFormReader formReader = FormReaderFactory.GetFormReader(new SelvivikId(words[0]), _translationLanguages);
						SelvivikId neutralFormId = new SelvivikId(words[1]);
						GlossarizedContextualForm contextualForm = formReader.GetGlossarizedContextualForm(neutralFormId);

						GlossaryLink glossaryLink = formReader.GetGlossaryLink(neutralFormId);

						// Audio and transcriptions come from the delegated contextual form; only
						// the audio graph is looked up in the glossary below.
						subAct.Sentence.Audio = contextualForm.Audio;
						subAct.Sentence.Transcriptions = contextualForm.Transcriptions;

						// Get glossaryActivityId
						SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

						// Sound
						ExploitationGlossarySound sound = null;
						// The sound id comes from the delegated reader's glossary link, not from
						// the contextual form.
						if(glossaryLink.IdSound > 0)
						{
							sound = GlossaryAccess.GetGlossarySound(glossaryActivityId, glossaryLink.IdSound);
							if(sound != null)
							{
								subAct.AudioGraph.GraphData = sound.CurvesData;
							}
						}

						// Unlike the glossary branch, the sentence id is the whole activity id,
						// including the '%' separator.
						subAct.Sentence.Id = _activityId;
					}
					else
					{
						throw new ContentMappingException("Invalid activity ID for word pronunciation: " + _activityId.ToString());
					}
				}

				return (subAct);
			}
			catch (InvalidCastException c)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes",c);
			}
			catch (Exception e)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes",e);
			}
		}


		#endregion


		#region IContextualFormReader Members

		/// <summary>
		/// Gets the positions of the glossarized parts of the contextual form.
		/// </summary>
		/// <returns>The positions of the glossarized parts.</returns>
		Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
		{
			// Holds at most one position; nothing is returned if an exception is thrown.
			Collection<ContextualFormPosition> positions = new Collection<ContextualFormPosition>();
			try
			{
				if (_activityId.ToString().Substring(8, 4) == string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0000}", (int)EditorialContent.Exploitation.Enumerations.ActivityType.LearningWordPronunciation))
				{
					// Get neutralFormId
					int neutralFormId = 0;
					if(!Int32.TryParse(_activityId.ToString().Substring(12, 8), out neutralFormId))
					{
						throw new ContentMappingException("Invalid neutral form id in WordPronunciation activity mapping.");
					}

					// Note: GlossaryActivities now have differents ids with their associated profile so we need to retrieve the appropriate id
					SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

					// Get neutralForm
					ExploitationGlossaryNeutralForm neutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, neutralFormId); // Attention ! L'identifiant est une clé composée de l'identifiant de l'activité et de l'identifiant de la forme neutre

					// Build position object
					ContextualFormPosition position = new ContextualFormPosition();
					position.BeginIndex = 0;
					// EndIndex is inclusive: for a writing of "chat" (length 4) the range is 0 to
					// 3, and an empty writing gives an EndIndex of -1.
					position.EndIndex = neutralForm.Writing.Length - 1;
					// Both branches use the same constant form id "0" for the single position.
					position.FormId = new SelvivikId("0");
					positions.Add(position);
				}
				else
				{
					String[] words = _activityId.ToString().Split(new Char[] {'%'},StringSplitOptions.RemoveEmptyEntries);
					if(words.Length == 2)
					{
						IContextualFormReader formReader = FormReaderFactory.GetFormReader(new SelvivikId(words[0]), _translationLanguages);
						SelvivikId neutralFormId = new SelvivikId(words[1]);
						GlossarizedContextualForm contextualForm = formReader.GetGlossarizedContextualForm(neutralFormId);

						ContextualFormPosition position = new ContextualFormPosition();
						position.BeginIndex = 0;
						// The span covers the written form supplied by the delegated reader, using
						// the same inclusive end as the glossary branch.
						position.EndIndex = contextualForm.Transcriptions[TranscriptionType.WrittenForm].Length - 1;
						position.FormId = new SelvivikId("0");
						positions.Add(position);
					}
					else
					{
						throw new ContentMappingException("Invalid activity ID for word pronunciation: " + _activityId.ToString());
					}
				}
			}
			catch (InvalidCastException c)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", c);
			}
			catch (Exception e)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", e);
			}

			return (positions);
		}



		/// <summary>
		/// Gets the glossarized part of a contextual form.
		/// </summary>
		/// <param name="formId">Id of the neutral form associated to the desired contextual form.</param>
		/// <returns>The glossarized part of a contextual form.</returns>
		GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
		{
			// Returned as built in the glossary branch; in the '%' branch it is replaced by the
			// delegate's result.
			GlossarizedContextualForm contextualForm = new GlossarizedContextualForm();
			try
			{
				if (_activityId.ToString().Substring(8, 4) == string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0000}", (int)EditorialContent.Exploitation.Enumerations.ActivityType.LearningWordPronunciation))
				{
					// Get neutralFormId
					int neutralFormId = 0;
					if(!Int32.TryParse(_activityId.ToString().Substring(12, 8), out neutralFormId))
					{
						// The formId argument appears only in this message; the form looked up is
						// always the one encoded in the activity id.
						throw new ContentMappingException("Invalid neutral form id (" + formId.ToString() + ") in WordPronunciation activity mapping.");
					}

					// Note: GlossaryActivities now have differents ids with their associated profile so we need to retrieve the appropriate id
					SelvivikId glossaryActivityId = ContentReaderFactory.GetGlossaryActivityId(Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)));

					// Get neutralForm
					ExploitationGlossaryNeutralForm neutralForm = GlossaryAccess.GetGlossaryNeutralForm(glossaryActivityId, neutralFormId); // Attention ! L'identifiant est une clé composée de l'identifiant de l'activité et de l'identifiant de la forme neutre

					// Sound
					ExploitationGlossarySound exploitationGlossarySound = null;
					if(neutralForm.IdSound > 0)
					{
						exploitationGlossarySound = GlossaryAccess.GetGlossarySound(glossaryActivityId, neutralForm.IdSound);
					}

					// Translation
					EditorialContent.Exploitation.TranslationDictionary translationDictionary = GlossaryAccess.GetGlossaryTranslation(glossaryActivityId, neutralFormId);

					// FORMES FLECHIES
					contextualForm.Transcriptions.Add(TranscriptionType.WrittenForm, neutralForm.Writing);
					if(exploitationGlossarySound != null)
					{
						if (exploitationGlossarySound.Transcriptions.ContainsKey(EditorialContent.Exploitation.Enumerations.TranscriptionType.Transcription))
						{
							contextualForm.Transcriptions.Add(TranscriptionType.OralForm, (string)exploitationGlossarySound.Transcriptions[EditorialContent.Exploitation.Enumerations.TranscriptionType.Transcription]);
						}

						contextualForm.Audio.MediumType = MediumType.Sound;
						// Unlike GetSubActivity, this reference is built from the full activity id
						// rather than its first 20 characters.
						contextualForm.Audio.Reference = Core.GetMediumIdForPresentation(_activityId, exploitationGlossarySound.Id, EditorialContent.Exploitation.Enumerations.ActivityType.LearningWordPronunciation, EditorialContent.Exploitation.Enumerations.MediumType.Sound);
					}
					contextualForm.NeutralForm.Translations = Core.GetTranslationsForGlossary(_translationLanguages, translationDictionary);
					contextualForm.NeutralForm.Transcriptions.Add(TranscriptionType.WrittenForm, neutralForm.Writing);
					// The id is the first 8 characters, then "0000", then the neutral form id
					// padded to eight digits, then "36". For example, an id of 123 gives prefix +
					// "000000000123" + "36", 22 characters in all.
					contextualForm.NeutralForm.ConjugationId = new SelvivikId(_activityId.ToString().Substring(0, 8) + string.Format(System.Globalization.CultureInfo.InvariantCulture, "0000{0:00000000}", neutralForm.Id) + "36");
					string culture = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
					// The call fills GrammaticalCategories in place and returns whether the word
					// can be conjugated. A false result clears the conjugation id set just above.
					contextualForm.NeutralForm.CanBeConjugated = Core.FillInGrammaticalCategories(contextualForm.NeutralForm.GrammaticalCategories, neutralForm.IdGrammarCategories, culture, _activityId, neutralForm.Writing, neutralForm.Comments);
					if (contextualForm.NeutralForm.CanBeConjugated == false)
					{
						contextualForm.NeutralForm.ConjugationId = SelvivikId.Empty;
					}

					//comments
					foreach (EditorialContent.Exploitation.Enumerations.CommentType commentKey in neutralForm.Comments.Keys)
					{
						// Each known editorial comment type maps to one business comment type,
						// with MainComment becoming Notes; any other key is skipped.
						switch (commentKey)
						{
							case EditorialContent.Exploitation.Enumerations.CommentType.MainComment:
								contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Notes, (string)neutralForm.Comments[commentKey]);
								break;
							case EditorialContent.Exploitation.Enumerations.CommentType.Example:
								contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Example, (string)neutralForm.Comments[commentKey]);
								break;
							case EditorialContent.Exploitation.Enumerations.CommentType.Usage:
								contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Usage, (string)neutralForm.Comments[commentKey]);
								break;
							case EditorialContent.Exploitation.Enumerations.CommentType.Error:
								contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Error, (string)neutralForm.Comments[commentKey]);
								break;
							case EditorialContent.Exploitation.Enumerations.CommentType.Mnemonic:
								contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Mnemonic, (string)neutralForm.Comments[commentKey]);
								break;
							case EditorialContent.Exploitation.Enumerations.CommentType.Origin:
								contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Origin, (string)neutralForm.Comments[commentKey]);
								break;
							default:
								break;
						}
					}
				}
				else
				{
					// The whole result comes from the delegated reader, so none of the glossary
					// mapping above applies to this shape.
					String[] words = _activityId.ToString().Split(new Char[] {'%'},StringSplitOptions.RemoveEmptyEntries);
					if(words.Length == 2)
					{
						IContextualFormReader formReader = FormReaderFactory.GetFormReader(new SelvivikId(words[0]), _translationLanguages);
						SelvivikId neutralFormId = new SelvivikId(words[1]);
						GlossarizedContextualForm gContextualForm = formReader.GetGlossarizedContextualForm(neutralFormId);
						contextualForm = gContextualForm;
					}
					else
					{
						throw new ContentMappingException("Invalid activity ID for word pronunciation: " + _activityId.ToString());
					}
				}

			}
			catch (InvalidCastException c)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", c);
			}
			catch (Exception e)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", e);
			}

			return (contextualForm);

		}

        /// <summary>
        /// Throws for every input, and since there is no try block the exception reaches the caller
        /// unwrapped.
        /// </summary>
        Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            throw new ContentMappingException("This method should not be called.");
        }
        #endregion
    }
}
