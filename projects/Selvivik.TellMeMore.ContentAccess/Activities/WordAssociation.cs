/*
 * Maps one word-association content object into the business classes: the activity header, its
 * single sub-activity with left and right word lists, and the glossary forms of one chosen word.
 * The constructor trims the activity id to 20 characters and passes it to GenerateContentObject.
 * Every reader afterwards casts the inherited ContentObject to AIWordAssociation. The
 * sentence-based readers parse _sentenceId as "L" or "R" followed by a zero-based index into
 * LeftWords or RightWords, for example "R2" selects the third right-hand word. Most readers wrap
 * any failure in a ContentMappingException.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordAssociation;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.Types;
using Enums = Selvivik.EditorialContent.Exploitation.Enumerations;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using Global = Selvivik.TellMeMore.BusinessData.Content.Global;
using AIWordAssociation = Selvivik.EditorialContent.Exploitation.AIWordAssociation;
using SliceCollection = Selvivik.EditorialContent.Exploitation.SliceCollection;
using Transcription = Selvivik.EditorialContent.Exploitation.Transcription;
using Tm2GlobalTypes = Selvivik.TellMeMore.Types;
using Enumerations = Selvivik.EditorialContent.Exploitation.Enumerations;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
	/// <summary>
	/// Mapper of the WordAssociation activity type
	/// </summary>
	internal sealed class WordAssociation : Core, IWordAssociation
	{
		///////////////////////////////////////
		/////////////// Fields ////////////////
		///////////////////////////////////////
		#region Fields

		/// <summary>
		/// The ID of the activity to which this object belongs.
		/// </summary>
		private SelvivikId _activityId;
		/// <summary>
		/// The languages in which the phrases should be translated.
		/// </summary>
		private Collection<string> _translationLanguages;
		/// <summary>
		/// The ID of the sentence
		/// </summary>
		private SelvivikId _sentenceId;

		#endregion Fields

		///////////////////////////////////////
		/////////// Public Members ////////////
		///////////////////////////////////////
		#region Public Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the WordAssociation class
		/// </summary>
		/// <param name="activityId">
		/// The ID of the object to retrieve.
		/// </param>
		/// <param name="translationLanguages">
		/// The human spoken languages in which phrases should be translated.
		/// </param>
		/// <param name="sentenceId">
		/// The id of the sentence on which grammar info is queried
		/// </param>
		internal WordAssociation(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
		{
			// Only the first 20 characters are kept, and Substring throws if the id is shorter. A
			// sub-activity id built by GetSubActivity (the 20-character id followed by "10")
			// therefore maps back to its activity id here.
			_activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
			// The caller's collection is stored by reference, not copied. It later chooses the
			// translation used for right-hand words and the language of grammar-link titles and
			// glossary forms.
			_translationLanguages = translationLanguages;
			// No check is made here. Only the sentence-based readers need this id, and they throw
			// if it is null or badly formed.
			_sentenceId = sentenceId;

			// Runs after the trim, so the content is loaded for the 20-character id that every
			// reader later reuses.
			GenerateContentObject(_activityId);
		}

		#endregion Constructor

		#region Interface Implementation

		//////////////////////////////////////////
		//////// IActivityReader Interface ///////
		//////////////////////////////////////////
		#region IActivityReader

		/// <summary>
		/// Retrieves the activity object.
		/// </summary>
		/// <returns>
		/// The activity object as requested.
		/// </returns>
		Activity IActivityReader.GetActivity()
		{
			try
			{
				ActivityWordAssociation waActivity = new ActivityWordAssociation();
				// The length test should always pass after the constructor's trim. The null tests
				// only choose which error message is thrown below.
				if ((_activityId != null) && (_activityId.ToString() != null) && (_activityId.ToString().Length == 20))
				{
					// The first two characters are passed as the discipline id to both Core
					// lookups, giving the recognition language and the course culture.
					waActivity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
					waActivity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
				}
				else
				{
					// Separates a missing id from one of the wrong length so that the error
					// message names the bad id.
					if ((_activityId == null) || (_activityId.ToString() == null))
					{
						throw new ContentMappingException("Activity Id is null");
					}
					else
					{
						throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
					}
				}

				// If the content is not an AIWordAssociation, this cast throws
				// InvalidCastException, which the first catch below rewraps.
				Enums.WordAssociationType exerciseType = ((AIWordAssociation)ContentObject).ExerciseType;
				// Maps each content exercise type to the business type of the same name. Any other
				// value stops the mapping with an error.
				switch (exerciseType)
				{
					case Enums.WordAssociationType.English:
						waActivity.InstructionType = Selvivik.TellMeMore.Types.WordAssociationType.English;
						break;
					case Enums.WordAssociationType.CAT:
						waActivity.InstructionType = Selvivik.TellMeMore.Types.WordAssociationType.CAT;
						break;
					case Enums.WordAssociationType.EAT:
						waActivity.InstructionType = Selvivik.TellMeMore.Types.WordAssociationType.EAT;
						break;
					case Enums.WordAssociationType.Translation:
						waActivity.InstructionType = Selvivik.TellMeMore.Types.WordAssociationType.Translation;
						break;
					case Enums.WordAssociationType.WordGiven:
						waActivity.InstructionType = Selvivik.TellMeMore.Types.WordAssociationType.WordGiven;
						break;
					default:
						throw new ContentMappingException("Invalid exercise type in activity ID: " + _activityId.ToString());
				}

				// Always one sub-activity, which matches GetSubActivity building index 0 whatever
				// index it is asked for.
				waActivity.NumberOfSubActivities = 1;
				waActivity.NumberOfItems = ContentObject.NumberOfItems;

				// Grammar links get the translation languages so their titles can be localized.
				// Every other link type is expanded by AddActivityLinks according to its activity
				// type.
				foreach (EditorialContent.Exploitation.Link objLink in ContentObject.Links)
				{
					if (objLink.ActivityType == Enumerations.ActivityType.GrammarLink)
					{
						AddGrammarLink(waActivity.Links, objLink.ActivityId, objLink.SubActivityItemId, _translationLanguages);
					}
					else
						AddActivityLinks(waActivity.Links, objLink.ActivityId, objLink.SubActivityItemId, objLink.ActivityType);
				}

				return waActivity;
			}
			catch (InvalidCastException e)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
			}
			catch (Exception e)
			{
				// The ContentMappingExceptions thrown above also land here and are wrapped again,
				// so the original error is found in InnerException.
				throw new ContentMappingException("Error while mapping the content to the business classes", e);
			}
		}

		/// <summary>
		/// Retrieves the sub-activity object.
		/// </summary>
		/// <param name="subActivityIndex">
		/// The index of the subActivity to retrieve.
		/// </param>
		/// <returns>
		/// The subActivity object as requested.
		/// </returns>
		SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
		{
			try
			{
				SubActivityWordAssociation wasSubActivity = new SubActivityWordAssociation();
				// The sub-activity id is the 20-character activity id with "10" appended, a
				// 22-character id that the constructor's trim maps back to the activity.
				int cSubActivityId = 10;
				wasSubActivity.ActivityId = new SelvivikId(_activityId.ToString() + cSubActivityId);
				// The subActivityIndex argument is ignored. There is only ever sub-activity 0.
				wasSubActivity.Index = 0;

				//Fill the left words
				FillWordsInBusiness(((AIWordAssociation)ContentObject).LeftWords, wasSubActivity.SourceList, true);
				//Fill the right words
				FillWordsInBusiness(((AIWordAssociation)ContentObject).RightWords, wasSubActivity.DestinationList, false);

				return wasSubActivity;
			}
			catch (InvalidCastException e)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
			}
			catch (Exception e)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", e);
			}
		}

		#endregion IActivityReader

		//////////////////////////////////////////
		/////// IContextualForm Interface ////////
		//////////////////////////////////////////
		#region IContextualFormReader

		/// <summary>
		/// Returns the Positions of the values of the words of the sentence.
		/// </summary>
		/// <returns>
		/// ObjectModel.Collection of Global.ContextualFormPosition
		/// </returns>
		Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
		{
			try
			{
				// Throws unless _sentenceId names an existing left or right word. The returned
				// table maps slice types to slice collections.
				Hashtable dictionary = GetDictionaryFromSentenceId();
				// Form ids are zero-based positions in glossary-link order, for example three
				// links give "0", "1" and "2". GetGlossaryLink and GetGlossarizedContextualForm
				// parse these back into list indexes.
				int iCounterFormId = 0;
				Collection<ContextualFormPosition> colPositions = new Collection<ContextualFormPosition>();
				// A word with no glossary links returns an empty collection rather than failing.
				if (dictionary.ContainsKey(Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink))
				{
					foreach (Selvivik.EditorialContent.Exploitation.GlossaryLink oGlossaryLink in ((Selvivik.EditorialContent.Exploitation.SliceCollection)dictionary[EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices)
					{
						ContextualFormPosition oPosition = new ContextualFormPosition();
						oPosition.BeginIndex = oGlossaryLink.IndexStart;
						oPosition.EndIndex = oGlossaryLink.IndexEnd;
						oPosition.FormId = new SelvivikId(iCounterFormId.ToString(CultureInfo.InvariantCulture));
						colPositions.Add(oPosition);
						iCounterFormId++;
					}
				}
				return colPositions;
			}
			catch (InvalidCastException e)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
			}
			catch (Exception e)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", e);
			}
		}
		/// <summary>
		/// Gets the contextual form of a word.
		/// </summary>
		/// <param name="formId">Id of the contextual form (must be numeric)</param>
		/// <returns>A glossarized contextual form</returns>
		GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(Selvivik.Types.SelvivikId formId)
		{
			try
			{
				int iFormId = 0;
				// The form id must be the integer produced by GetPositionsOfContextualForms, for
				// example "1" for the second glossary link of the sentence.
				if (!Int32.TryParse(formId.ToString(), out iFormId))
				{
					throw new ContentMappingException("FormId is not valid");
				}
				Sentence oSentence = GetSentenceFromSentenceId();
				// Core resolves the form from the selected sentence and the parsed index, using
				// the translation languages given at construction.
				return Core.GetGlossarizedForm(_activityId, _sentenceId, formId, oSentence, iFormId, _translationLanguages, Tm2GlobalTypes.ActivityType.WordAssociation);
			}
			catch (InvalidCastException e)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
			}
			catch (Exception e)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", e);
			}
		}

		/// <summary>
		/// Gets the Glossary Link which corresponds to thegive formId
		/// </summary>
		/// <param name="formId">the formId of the form</param>
		/// <returns>the glossary link matching the form Id</returns>
		Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
		{
			// Unlike the other readers this method has no try/catch, so errors reach the caller
			// unwrapped: sentence lookup errors as ContentMappingException and cast errors as
			// InvalidCastException.
			Sentence objSentence = GetSentenceFromSentenceId();
			int iFormId = 0;
			if (!Int32.TryParse(formId.ToString(), out iFormId))
			{
				throw new ContentMappingException("FormId is not valid");
			}
			// The glossary-link collection must exist and be longer than the index. With three
			// links, form id "3" fails this test and falls through to the exception below.
			if ((objSentence.Slices.ContainsKey(Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink)) && (((Selvivik.EditorialContent.Exploitation.SliceCollection)objSentence.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices != null) && (((Selvivik.EditorialContent.Exploitation.SliceCollection)objSentence.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices.Count > iFormId))
			{
				return (Selvivik.EditorialContent.Exploitation.GlossaryLink)((Selvivik.EditorialContent.Exploitation.SliceCollection)objSentence.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices[iFormId];
			}
			throw new ContentMappingException("Can not find glossary link.");
		}

		#endregion IContextualFormReader

		//////////////////////////////////////////
		/////////// ISentence Interface //////////
		//////////////////////////////////////////
		#region ISentenceReader

		/// <summary>
		/// Gets the selvivik content sentence whose id was passed as a parameter to the constructor.
		/// </summary>
		/// <returns>the Selvivik content sentence candidate</returns>
		public Sentence GetContentSentence()
		{
			// Resolves the same "L"/"R" sentence id as the contextual-form readers and returns the
			// whole content sentence, not just its slices.
			return GetSentenceFromSentenceId();
		}

		#endregion ISentenceReader

		#endregion Interface Implementation

		#endregion Public Members

		///////////////////////////////////////
		////////////// Members ////////////////
		///////////////////////////////////////
		#region Private Members

		/// <summary>
		/// Method wich fill the words corresponding to the logical type in the given collection
		/// </summary>
		/// <param name="contentWords">the collection of content words</param>
		/// <param name="businessWords">the collection of business words</param>
		/// <param name="bLeftWords">is a left collection words ?</param>
		private void FillWordsInBusiness(Collection<Sentence> contentWords, Collection<Global.Sentence> businessWords, bool bLeftWords)
		{
			// A zero-based position within this list only. Left and right lists each restart at 0,
			// which gives ids such as L0, L1 and R0.
			int iCounter = 0;
			foreach (Sentence objContentText in contentWords)
			{
				Hashtable slices = objContentText.Slices;
				if (slices == null)
				{
					throw new ContentMappingException("There is no slice information in the content object.");
				}
				Global.Sentence objBusinessText = new Global.Sentence();

				string strTranscription = string.Empty;
				// Only right-hand words of a Translation exercise show a translation: the first
				// one Core returns for the translation languages. If none is found the written
				// text stays empty. All other words use the content text.
				if (!bLeftWords && ((AIWordAssociation)ContentObject).ExerciseType == Enumerations.WordAssociationType.Translation)
				{
					Collection<string> colTranslations = Core.GetTranslations(_translationLanguages, objContentText.Translations);
					if (colTranslations.Count > 0)
					{
						strTranscription = colTranslations[0];
					}
				}
				else
				{
					strTranscription = objContentText.Text;
				}
				// A written transcription is always added, even when empty. The optional
				// transcriptions below are added only when their slice type is present.
				objBusinessText.Transcriptions.Add(TranscriptionType.Written, strTranscription);
				//regular
				if (slices.ContainsKey(EditorialContent.Exploitation.Enumerations.SliceType.RegularTranscription))
					objBusinessText.Transcriptions.Add(TranscriptionType.Manuscript_RomanRegular, ((Transcription)((SliceCollection)slices[Enumerations.SliceType.RegularTranscription]).Slices[0]).Text);
				//italic
				if (slices.ContainsKey(Enumerations.SliceType.UserPhonException))
					objBusinessText.Transcriptions.Add(TranscriptionType.Phonetic, ((Transcription)((SliceCollection)slices[Enumerations.SliceType.UserPhonException]).Slices[0]).Text);
				//italic-regular
				if (slices.ContainsKey(Enumerations.SliceType.PhoneticTranscription))
					objBusinessText.Transcriptions.Add(TranscriptionType.Manuscript_RomanCursiveRegular, ((Transcription)((SliceCollection)slices[Enumerations.SliceType.PhoneticTranscription]).Slices[0]).Text);
				//italic-bold
				if (slices.ContainsKey(Enumerations.SliceType.RomanItaCurBold))
					objBusinessText.Transcriptions.Add(TranscriptionType.Manuscript_RomanCursiveBold, ((Transcription)((SliceCollection)slices[Enumerations.SliceType.RomanItaCurBold]).Slices[0]).Text);
				//roman-italic-bold
				if (slices.ContainsKey(Enumerations.SliceType.RomanCursiveBold))
					objBusinessText.Transcriptions.Add(TranscriptionType.Manuscript_RomanItalicCursiveBold, ((Transcription)((SliceCollection)slices[Enumerations.SliceType.RomanCursiveBold]).Slices[0]).Text);

				objBusinessText.Audio.MediumType = Tm2GlobalTypes.MediumType.PrimaryWAV;
				// The audio reference is resolved with the GlossaryEntries activity type and the
				// primary WAV medium, using the trimmed activity id.
				objBusinessText.Audio.Reference = Core.GetMediumIdForPresentation(_activityId, objContentText.Medium.Id, Enumerations.ActivityType.GlossaryEntries, Enumerations.MediumType.PrimaryWAV);

				int iSubActivityNumber = 10;
				if (bLeftWords)
				{
					// For example, the third left word gets "<activity id>_10_L2". The sentence
					// ids parsed by GetSentenceFromSentenceId carry only the "L2" part.
					objBusinessText.Id = new SelvivikId(_activityId + "_" + iSubActivityNumber + "_L" + iCounter);
				}
				else
				{
					objBusinessText.Id = new SelvivikId(_activityId + "_" + iSubActivityNumber + "_R" + iCounter);
				}

				// Incremented before the links are read, so the counter tracks words in content
				// order whatever their links contain.
				iCounter++;

				// If there are links in the content add the common links
				if (slices.ContainsKey(Enumerations.SliceType.LinkToSomething))
				{
					// Each link keeps its start and end index in the word text, so the business
					// link covers the same span.
					foreach (EditorialContent.Exploitation.Link objSliceLink in ((SliceCollection)slices[Enumerations.SliceType.LinkToSomething]).Slices)
					{
						if (objSliceLink.ActivityType == Enumerations.ActivityType.GrammarLink)
						{
							LinkPosition oPosition = new LinkPosition();
							Link oLinkData = new Link();
							oLinkData.ActivityType = Tm2GlobalTypes.ActivityType.GrammarLink;
							// The grammar-link id is the content activity id followed by the
							// integer value of the GrammarLink enum member.
							oLinkData.ActivityId = new SelvivikId(objSliceLink.ActivityId + Convert.ToInt32(Tm2GlobalTypes.ActivityType.GrammarLink));
							// A sub-point is attached only when the content gives a non-negative
							// sub-item id. A negative id links the grammar point as a whole.
							if (objSliceLink.SubActivityItemId >= 0)
							{
								oLinkData.AdditionalLinkData = new TellMeMore.BusinessData.Content.GrammarLink.GrammarLinkSubPoints();
								((TellMeMore.BusinessData.Content.GrammarLink.GrammarLinkSubPoints)oLinkData.AdditionalLinkData).SubPointList.Add(objSliceLink.SubActivityItemId);
							}
							// The section and title are looked up with the plain content activity
							// id, without the appended type number.
							oLinkData.ExtraData = Core.GetGrammarLinkSection(new SelvivikId(objSliceLink.ActivityId));
							oLinkData.Title = Core.GetGrammarLinkTitle(_translationLanguages, new SelvivikId(objSliceLink.ActivityId));
							oPosition.Link = oLinkData;
							oPosition.BeginIndex = objSliceLink.IndexStart;
							oPosition.EndIndex = objSliceLink.IndexEnd;
							objBusinessText.Links.Add(oPosition);
						}
						else
						{
							// Core may turn one content link into several business links, so each
							// result gets its own position with the same text span.
							Collection<Link> colLinks = new Collection<Link>();
							Core.AddActivityLinks(colLinks, objSliceLink.ActivityId, objSliceLink.SubActivityItemId, objSliceLink.ActivityType);
							foreach (Link oLinkData in colLinks)
							{
								LinkPosition oPosition = new LinkPosition();
								oPosition.Link = oLinkData;
								oPosition.BeginIndex = objSliceLink.IndexStart;
								oPosition.EndIndex = objSliceLink.IndexEnd;
								objBusinessText.Links.Add(oPosition);
							}
						}
					}
				}

				// Words are added in content order, so each word's position in the business list
				// equals the index in its id.
				businessWords.Add(objBusinessText);
			}
		}

		/// <summary>
		/// Returns a Dictionary of Slices built with the information in the sentence whose ID is in the member _sentenceId.
		/// </summary>
		/// <returns>
		/// Hashtable
		/// </returns>
		private Hashtable GetDictionaryFromSentenceId()
		{
			// Parses ids of the form "L" or "R" plus a zero-based index. For example "L3" selects
			// LeftWords[3], while "X3" or "Lx" are rejected as invalid.
			if ((_sentenceId == null) || (_sentenceId.ToString() == null))
			{
				throw new ContentMappingException("Sentence ID is null");
			}
			// The first character selects the list and the rest must be an integer under the
			// invariant culture.
			string strChar = _sentenceId.ToString().Substring(0, 1);
			if ((strChar != "L") && (strChar != "R"))
			{
				throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
			}
			string strNumber = _sentenceId.ToString().Remove(0, 1);
			int iSentenceIndex;
			if (!Int32.TryParse(strNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out iSentenceIndex))
			{
				throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
			}
			Hashtable dictionary = null;
			if (strChar == "L")
			{
				// The index must be below the list count. With two left words, "L2" throws here.
				if (((AIWordAssociation)ContentObject).LeftWords.Count <= iSentenceIndex)
				{
					throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
				}
				dictionary = ((AIWordAssociation)ContentObject).LeftWords[iSentenceIndex].Slices;
			}
			else
			{
				if (((AIWordAssociation)ContentObject).RightWords.Count <= iSentenceIndex)
				{
					throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
				}
				dictionary = ((AIWordAssociation)ContentObject).RightWords[iSentenceIndex].Slices;
			}
			return dictionary;
		}

		/// <summary>
		/// Returns a content sentence whose ID is in the member _sentenceId.
		/// </summary>
		/// <returns>
		/// Sentence
		/// </returns>
		private Sentence GetSentenceFromSentenceId()
		{
			// Applies the same "L"/"R" plus index parsing and bounds rule as
			// GetDictionaryFromSentenceId, but returns the whole sentence so callers can reach its
			// text, slices and translations.
			if ((_sentenceId == null) || (_sentenceId.ToString() == null))
			{
				throw new ContentMappingException("Sentence ID is null");
			}
			string strChar = _sentenceId.ToString().Substring(0, 1);
			if ((strChar != "L") && (strChar != "R"))
			{
				throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
			}
			string strNumber = _sentenceId.ToString().Remove(0, 1);
			int iSentenceIndex;
			if (!Int32.TryParse(strNumber, NumberStyles.Integer, CultureInfo.InvariantCulture, out iSentenceIndex))
			{
				throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
			}
			Sentence colSentence = null;
			if (strChar == "L")
			{
				// As in the slice lookup, an index equal to or above the count, such as "R5" with
				// five right words, is rejected.
				if (((AIWordAssociation)ContentObject).LeftWords.Count <= iSentenceIndex)
				{
					throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
				}
				colSentence = ((AIWordAssociation)ContentObject).LeftWords[iSentenceIndex];
			}
			else
			{
				if (((AIWordAssociation)ContentObject).RightWords.Count <= iSentenceIndex)
				{
					throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
				}
				colSentence = ((AIWordAssociation)ContentObject).RightWords[iSentenceIndex];
			}
			return colSentence;
		}

		#endregion Private Members
	}
}
