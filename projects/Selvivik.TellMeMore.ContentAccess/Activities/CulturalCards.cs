#region Using Directives

using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Global.AccessContextInformation;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.Types;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using Theme = Selvivik.TellMeMore.BusinessData.Content.CulturalCards.Theme;
using IndexingTheme = Selvivik.EditorialContent.Exploitation.Indexing.Theme;
using Link = Selvivik.EditorialContent.Exploitation.Link;
using TranscriptionType = Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType;

#endregion

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
	/// <summary>
	/// Implements access to Cultural Cards including reading and mapping the content.
	/// </summary>
	internal sealed class CulturalCards : Core, ICulturalCards, BusinessData.Content.ContentAccess.IActivityReader, ISubActivityReaderById, IContextualFormReader, ISentenceReader
	{
		#region Private fields

		/// <summary>
		/// The activity id of the cultural card.
		/// </summary>
		SelvivikId _activityId;

		/// <summary>
		/// The collection of translation languages.
		/// </summary>
		Collection<string> _translationLanguages;

		/// <summary>
		/// The id of the sentence.
		/// </summary>
		SelvivikId _sentenceId;

		bool _libraryMode;

		#endregion

		#region Public constructor

		/// <summary>
		/// A new instance of the CulturalCards class.
		/// </summary>
		/// <param name="activityId">The activity id of the cultural card.</param>
		/// <param name="translationLanguages">The list of the translation languages.</param>
		/// <param name="sentenceId">The id of the sentence.</param>
		/// <param name="libraryMode">whether or not it is library mode</param>
		public CulturalCards(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId, bool libraryMode)
		{
			// Only the first 20 characters of the incoming id are kept, so a longer sub-activity
			// id and its base activity map to the same content. Ids shorter than 20 characters
			// throw here, before any mapping starts.
			string cosoBaseActivityId = activityId.ToString().Substring(0, 20);
			_activityId = new SelvivikId(cosoBaseActivityId);
			
			_translationLanguages = translationLanguages;
			_sentenceId = sentenceId;

			// The culture comes from the first two characters of the full id. When the id equals
			// the culture's library activity id, no single-card content is loaded, so
			// ContentObject stays unset in library mode.
			string cultureActivityId = GetCultureFromDisciplineId(activityId.ToString().Substring(0,2));
			if (_activityId.ToString() != ContentReaderFactory.GetCulturalCardsActivityId(cultureActivityId).ToString())
			{
				GenerateContentObject(_activityId);
			}

			// This flag only chooses which activity class GetActivity creates. Which branch runs
			// is decided by comparing the id with the library id, so the two can disagree.
			_libraryMode = libraryMode;
		}
		#endregion

		#region ICulturalCards Members

		#region IActivityReader Members

		/// <summary>
		/// Gets the full business data activity.
		/// </summary>
		/// <returns>The activity.</returns>
		Activity BusinessData.Content.ContentAccess.IActivityReader.GetActivity()
		{
			try
			{
				// Create a new instance of the activity
				ActivityCulturalCardsBase activity;
				if (_libraryMode)
				{
					// Create a new instance of the activity
					activity = new ActivityCulturalCards();
				}
				else
				{
					// Create a new instance of the activity
					activity = new ActivityCulturalCard();
				}

				// Check mandatory fields
				if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
				{
					activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
					activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
				}
				else if (_activityId == null || _activityId.ToString() == null)
				{
					throw new ContentMappingException("Activity Id is null");
				}
				else
				{
					throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
				}

				// Library mode: the card and item counts are the total number of cards across all
				// themes. Single-card mode reads the loaded content object instead.
				if (_activityId.ToString() == ContentReaderFactory.GetCulturalCardsActivityId(activity.CourseLanguage).ToString())
				{   //library mode
					CulturalThemes themes = CommonAccess.GetCulturalThemes(_activityId);

					int count = 0;
					foreach (int childIndex in themes.Themes.Keys)
					{
						count += (themes.Themes[childIndex] as IndexingTheme).CulturalCards.Count;
					}
					activity.NumberOfSubActivities = count;
					activity.NumberOfItems = count;

				}
				else
				{  //one card mode
					activity.NumberOfSubActivities = 1;
                    // Each content link becomes a business link. Grammar-sentence links also need
                    // the translation languages.
                    activity.NumberOfItems = ContentObject.NumberOfItems;

					foreach (Link link in ContentObject.Links)
					{
						if (link.ActivityType == ActivityType.GrammarSentence)
						{
							AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
						}
						else
						{
							AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
						}
					}                    
				}

				return activity;
			}
			catch (InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}

		/// <summary>
		/// Gets a specific business data sub-activity from a cultural card.
		/// </summary>
		/// <param name="subActivityIndex">An integer containing the subactivity id.</param>
		/// <returns>The sub-activity.</returns>
        SubActivity BusinessData.Content.ContentAccess.IActivityReader.GetSubActivity(int subActivityIndex)
		{
			try
			{
				string cultureActivityId = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
				// Single-card only: in library mode ContentObject was never loaded by the
				// constructor.
				if (_activityId.ToString() == ContentReaderFactory.GetCulturalCardsActivityId(cultureActivityId).ToString())
				{
					throw new ContentMappingException("This method should not be used in library mode.");
				}
                
				AICulturalCard aiFile = ContentObject as AICulturalCard;
				return GetSubActivity(aiFile, _activityId);
				
			}
			catch (InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
		#endregion

		#region ISubActivityReaderById members
		/// <summary>
		/// Gets a specific business data sub-activity from a cultural card.
		/// </summary>
		/// <param name="subActivityId">An SelvivikId containing the subactivity id.</param>
		/// <returns>The sub-activity.</returns>
		SubActivity ISubActivityReaderById.GetSubActivityById(SelvivikId subActivityId)
		{
            try
            {
                string cultureActivityId = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                // Library only: each requested card is loaded by its own id, and the instance's
                // content object is not used.
                if (_activityId.ToString() != ContentReaderFactory.GetCulturalCardsActivityId(cultureActivityId).ToString())
                {
                    throw new ContentMappingException("This method should not be used in free or guided mode, only library mode.");
                }

                AICulturalCard aiFile = ActivityAccess.GetActivityContent(subActivityId) as AICulturalCard;

                return GetSubActivity(aiFile, subActivityId);
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
		}
		#endregion

		#region IContextualFormReader Members

		/// <summary>
		/// Gets all positions of the contextualForms of a Sentence.
		/// </summary>
		/// <returns>A collection of ContextualForms infos.</returns>
		Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
		{
			try
			{
				Collection<ContextualFormPosition> colPosition = new Collection<ContextualFormPosition>();
				Sentence sentence;

				// Check mandatory field
				if (_sentenceId != null && _sentenceId.ToString() != null)
				{
					sentence = GetSentenceFromId(_sentenceId);
				}
				else
				{
					throw new ContentMappingException("Sentence ID is null");
				}

				// Form ids are the zero-based order of the glossary links in the sentence.
				// GetGlossaryLink and GetGlossarizedContextualForm parse them back as indexes into
				// the same list.
				int id = 0;
				// A sentence with no glossary slice yields an empty collection, not an error.
				if (sentence.Slices.ContainsKey(SliceType.Glossary))
				{
					foreach (GlossaryLink glossaryLink in ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices)
					{
						ContextualFormPosition contextualFormPosition = new ContextualFormPosition();
						contextualFormPosition.BeginIndex = glossaryLink.IndexStart;
						contextualFormPosition.EndIndex = glossaryLink.IndexEnd;
						// Set the FormId
						contextualFormPosition.FormId = new SelvivikId(id.ToString(CultureInfo.InvariantCulture));

						// Add the ContextualForm in the Collection of positions.
						colPosition.Add(contextualFormPosition);
						// Increment the FormId
						id++;
					}
				}

				return colPosition;
			}
			catch (InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}

		/// <summary>
		/// Gets a specific GlossarizedContextualForm from a Sentence. 
		/// </summary>
		/// <param name="formId">An SelvivikId containing the form id.</param>
		/// <returns>The GlossarizedContextualForm.</returns>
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

				int formIndex = 0;
				if (!(int.TryParse(formId.ToString(), out formIndex)))
				{
					throw new ContentMappingException("FormId is not valid");
				}

				return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, formIndex, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.CulturalCards);
			}
			catch (InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}

		#endregion

		/// <summary>
		/// Gets the contextualForm by Form Id.
		/// </summary>
		/// <param name="formId">The form id.</param>
		/// <returns>The link</returns>
		GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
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

			int formIndex = 0;
			if (!(int.TryParse(formId.ToString(), out formIndex)))
			{
				throw new ContentMappingException("FormId is not valid");
			}

			// The index is checked against the glossary list before use. A negative parsed id
			// passes this check and fails on access instead.
			if (sentence.Slices.ContainsKey(SliceType.Glossary) &&
				((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices != null &&
				((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices.Count > formIndex)
			{
				return (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices[formIndex];
			}
			else
			{
				throw new ContentMappingException("Can not find glossary link.");
			}
		}

		#region ISentenceReader Members

		/// <summary>
		/// Gets a specific sentence.
		/// </summary>
		/// <returns>Sentence</returns>
		Sentence ISentenceReader.GetContentSentence()
		{
			return GetSentenceFromId(_sentenceId);
		}

		#endregion

		#region Collection of Themes and its subsectionsByID

		/// <summary>
		/// Returns the collection of themes.
		/// </summary>
		/// <returns>The collection of Themes.</returns>
		Collection<Theme> ICulturalCards.GetCollectionOfThemes()
		{
			try
			{
				Collection<Theme> themes = new Collection<Theme>();
				string cultureId = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));

				CulturalThemes cu_themes = CommonAccess.GetCulturalThemes(_activityId);

				// Theme keys are sorted so themes always come out in ascending id order, whatever
				// order the hashtable holds them in.
				ArrayList sortedArray = new ArrayList(cu_themes.Themes.Keys);
				sortedArray.Sort();

				foreach (int id in sortedArray)
				{
					IndexingTheme current = (cu_themes.Themes[id] as IndexingTheme);
					Theme theme = new Theme();
					theme.Id = new SelvivikId(current.Id.ToString(CultureInfo.InvariantCulture));
					theme.Name.Translation = GetLanString(current.LanId, _translationLanguages);
					theme.Name.Transcriptions.Add(TranscriptionType.Normal, GetLanString(current.LanId, cultureId));
					foreach (CulturalCard culturalcard in current.CulturalCards)
					{
						CulturalCardTitle card = new CulturalCardTitle();
						card.Id = new SelvivikId(culturalcard.ActivityId);

						Collection<string> translations = GetTranslations(_translationLanguages, culturalcard.Title.Translations);
						// Only the first matching translation is used. A card with none keeps an
						// empty translation but still gets its title text.
						if (translations.Count > 0)
						{
							card.Name.Translation = translations[0];
						}

						card.Name.Transcriptions.Add(TranscriptionType.Normal, culturalcard.Title.Text);
						
						theme.CulturalCards.Add(card);
					}

					themes.Add(theme);
				}

				return themes;
			}
			catch (CacheException ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
			catch (Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Return the Sentence object from an id.
		/// </summary>
		/// <param name="sentenceId">The sentence id given in the URI.</param>
		/// <returns>A Sentence object.</returns>
		private Sentence GetSentenceFromId(SelvivikId sentenceId)
		{
			Sentence sentence = null;

			// Transform the given SelvivikId into a Sentence object (given a couple of rules)
			AICulturalCard aiFile = ContentObject as AICulturalCard;

			// The first character of the sentence id picks which part of the card to read. For
			// keywords, the remaining characters are the keyword index, e.g. "K2" reads the third
			// keyword.
			switch (sentenceId.ToString()[0])
			{
				//call intro: typeSentenceCode = 'I'
				case (char)SentenceType.Introduction:
					sentence = aiFile.Introduction;
					break;

				//call detail: typeSentenceCode = 'D'
				case (char)SentenceType.DetailedText:
					sentence = aiFile.Text;
					break;

				//call tip: typeSentenceCode = 'P'
				case (char)SentenceType.TipText:
					sentence = aiFile.Image.Text;
					break;

				//card title: typeSentenceCode = 'T'
				case (char)SentenceType.Title:
					sentence = aiFile.CardTitle;
					break;

				//keywords: typeSentenceCode = 'K'
				case (char)SentenceType.Keyword:
					string id = sentenceId.ToString().Remove(0, 1);
					int nId;
					if (int.TryParse(id, out nId))
					{
						// An index parsed from the id but outside the keyword list is not checked
						// here. The calling methods wrap any resulting error as a mapping error.
						sentence = aiFile.Keywords[nId];						
					}
					else
					{
						throw new ContentMappingException("Error while mapping the CultutalCards: invalid sentence ID");
					}
					break;

				default:
					//should not be there
					throw new ContentMappingException("Error while mapping the CultutalCards: invalid sentence ID");
			}

			return sentence;
		}

        /// <summary>
        /// Maps the content of a cultural card to a business sub-activity.
        /// </summary>
        /// <param name="aiFile">The cultural card content.</param>
        /// <param name="activityId">The activity id of the cultural card.</param>
        /// <returns>The sub-activity.</returns>
        private SubActivity GetSubActivity(AICulturalCard aiFile, SelvivikId activityId)
        {
			string cultureId = GetCultureFromDisciplineId(activityId.ToString().Substring(0, 2));

			// Every card uses the fixed sub-activity index 48. It is appended to the activity id
			// and used in the sentence keys, e.g. "<id>_48_T".
			int subActivityIndex = 48; //we always use this index.
            SubActivityCulturalCards sub = new SubActivityCulturalCards();
			// This uses the activityId parameter, not the field _activityId. In library mode the
			// parameter is the card's id while the field is the library id.
			sub.ActivityId = new SelvivikId(activityId.ToString() + subActivityIndex);
            sub.Title = GetBusinessSentence(activityId, aiFile.CardTitle, activityId + "_" + subActivityIndex + "_T", false, _translationLanguages);
			if (!String.IsNullOrEmpty(sub.Title.Audio.Reference))
			{
				// Character 14 of the audio reference is replaced by a per-part digit: 1 title, 2
				// introduction, 3 tip, 4 detailed text. Only the next 7 characters are kept, so a
				// reference shorter than 22 characters throws.
				sub.Title.Audio.Reference =  sub.Title.Audio.Reference.Substring(0, 14) + "" + 1 + "" +  sub.Title.Audio.Reference.Substring(15, 7);				
			}

			Hashtable slices = aiFile.Text.Slices;
            sub.Introduction = GetBusinessSentence(activityId, aiFile.Introduction, activityId + "_" + subActivityIndex + "_I", false, _translationLanguages);
			if (!String.IsNullOrEmpty(sub.Introduction.Audio.Reference))
			{
				sub.Introduction.Audio.Reference = sub.Introduction.Audio.Reference.Substring(0, 14) + "" + 2 + "" + sub.Introduction.Audio.Reference.Substring(15, 7);
			}

			sub.DetailedText = GetBusinessSentence(activityId, aiFile.Text, activityId + "_" + subActivityIndex + "_D", false, _translationLanguages);
			if (!String.IsNullOrEmpty(sub.DetailedText.Audio.Reference))
			{
				sub.DetailedText.Audio.Reference = sub.DetailedText.Audio.Reference.Substring(0, 14) + "" + 4 + "" + sub.DetailedText.Audio.Reference.Substring(15, 7);
			}

			// Highlight zones are copied from the raw detailed-text slices onto the mapped
			// sentence as proper highlighting. This runs after DetailedText is built, so that
			// sentence exists to receive them.
			if (slices.ContainsKey(SliceType.Highlight))
			{
				foreach (Zone zone in ((SliceCollection)slices[SliceType.Highlight]).Slices)
				{
					Highlighting hi = new Highlighting();
					hi.BeginIndex = zone.IndexStart;
					hi.EndIndex = zone.IndexEnd;
					hi.TypeOfHighlighting = HighlightingType.Proper;

					sub.DetailedText.Highlighting.Add(hi);
				}
			}

			for (int i = 0; i < aiFile.Keywords.Count; i++)
			{
				// Keyword sentence keys carry their position, "_K0", "_K1", …, matching the "K<n>"
				// sentence ids read back in GetSentenceFromId.
				sub.Keywords.Add(GetBusinessSentence(activityId, aiFile.Keywords[i], activityId + "_" + subActivityIndex + "_K" + i, false, _translationLanguages));
			}

			sub.TipText = GetBusinessSentence(activityId, aiFile.Image.Text, activityId + "_" + subActivityIndex + "_P", false, _translationLanguages);
			if (!String.IsNullOrEmpty(sub.TipText.Audio.Reference))
			{
				sub.TipText.Audio.Reference = sub.TipText.Audio.Reference.Substring(0, 14) + "" + 3 + "" + sub.TipText.Audio.Reference.Substring(15, 7);
			}
			
			sub.Image.MediumType = Selvivik.TellMeMore.Types.MediumType.NormalImage;
			sub.Image.Reference = GetMediumIdForPresentation(activityId, aiFile.Image.Id, ActivityType.CulturalCards, MediumType.NormalImage);
            
			// The theme name is looked up from the card's ThemeId in the themes of the given
			// activity id. The cast yields null if that key is missing, and reading LanId then
			// throws.
			CulturalThemes cu_themes = CommonAccess.GetCulturalThemes(activityId);
			IndexingTheme theme =  cu_themes.Themes[aiFile.ThemeId] as IndexingTheme;
			sub.Theme.Transcriptions.Add(TranscriptionType.Normal, GetLanString(theme.LanId, cultureId));
			sub.Theme.Translation = GetLanString(theme.LanId, _translationLanguages);

			return sub;
        }
    }
}
