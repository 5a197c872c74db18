/*
 * Maps one free-dialogue activity from the editorial content model, which the constructor loads
 * into ContentObject, into business objects. It produces the activity header, one sub-activity per
 * objective, and one sub-activity item per question inside an objective. While mapping, each
 * sentence gets a key whose trailing part (after the activity id and visual-type prefix) has the
 * same "objective|kind|indexes" shape that GetSentenceFromId parses. That lets the contextual-form
 * and sentence readers find the same sentence again from _sentenceId. The public mapping methods
 * wrap failures in ContentMappingException, with a separate message for cast errors.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
	using Selvivik.EditorialContent.Exploitation;
	using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
	using Selvivik.TellMeMore.BusinessData.Content.Global;
	using Selvivik.TellMeMore.ContentAccess.Exceptions;
	using Selvivik.TellMeMore.ContentAccess.Interfaces;
	using Selvivik.TellMeMore.Types;
	using Selvivik.Types;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
	using Enumerations = Selvivik.EditorialContent.Exploitation.Enumerations;
	using Link = Selvivik.EditorialContent.Exploitation.Link;
	using ActivityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;

	/// <summary>
	/// Implements several reader interfaces over one loaded content object. Each instance is bound
	/// to one activity and, for the contextual-form and sentence readers, to one sentence id.
	/// </summary>
	internal sealed class FreeDialogue : Core, IFreeDialogue, IActivityReader, IContextualFormReader, ISentenceReader
	{
		#region Constructors

		/// <summary>
		/// sentenceId is stored unchecked here; only the contextual-form and sentence-reader paths
		/// read it.
		/// </summary>
		internal FreeDialogue(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
		{
			// Keeps only the first 20 characters of the id, so a longer id is truncated before
			// anything else uses it. Substring throws ArgumentOutOfRangeException for an id
			// shorter than 20 characters, so such ids fail at construction.
			this._activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
			this._translationLanguages = translationLanguages;
			this._sentenceId = sentenceId;
			// The content object must be generated before any reader method runs, because each of
			// them casts and reads ContentObject.
			this.GenerateContentObject(this._activityId);
		}

		#endregion

		#region IActivityReader Members
		/// <summary>
		/// Builds the activity header. The header holds the language data, the objective and item
		/// counts, the actors, the links, and the context screen with its text, highlights and
		/// media.
		/// </summary>
		Activity IActivityReader.GetActivity()
		{
			Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActivityFreeDialogue busFreeDialog;

			try
			{
				busFreeDialog = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActivityFreeDialogue();

				// RecoLanguageId
				if (this._activityId != null && this._activityId.ToString() != null && this._activityId.ToString().Length == 20)
				{
					busFreeDialog.RecoLanguageId = Core.GetRecoLanguageId(this._activityId.ToString().Substring(0, 2));
					busFreeDialog.CourseLanguage = Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2));
				}
				else
				{
					if (this._activityId == null || this._activityId.ToString() == null)
					{
						throw new ContentMappingException("Activity Id is null");
					}
					else
					{
						throw new ContentMappingException("Invalid activity ID: " + this._activityId.ToString());
					}
				}

				// One sub-activity per objective, so GetSubActivity accepts indexes from 0 to this
				// count minus one.
				busFreeDialog.NumberOfSubActivities = ((AIFreeDialog)this.ContentObject).Objectives.Count;
				busFreeDialog.NumberOfItems = this.ContentObject.NumberOfItems;

				// UserActorIdentity
				busFreeDialog.UserActorIdentity = this.GetBusinessActorIdentity(((AIFreeDialog)this.ContentObject).UserCharacter);
				foreach (Character character in ((AIFreeDialog)this.ContentObject).RobotCharacters)
				{
					busFreeDialog.RobotActorIdentities.Add(this.GetBusinessActorIdentity(character));
				}

				// Links
				foreach (Link link in this.ContentObject.Links)
				{
					// Grammar-book links are routed separately because they need the translation
					// languages; every other link type is passed through with its own activity
					// type.
					if (link.ActivityType == (ActivityType)AuralActivityType.Grammarbook)
					{
						Core.AddGrammarLink(busFreeDialog.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
					}
					else
					{
						Core.AddActivityLinks(busFreeDialog.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
					}					
				}

				Selvivik.TellMeMore.BusinessData.Content.Global.Highlighting highlight;
				// Context
				int visualType = (int)AuralFreeDialoguePedagogicalType.VisualDialog;
				// The key suffix "_C" pairs with GetSentenceFromId, which maps a sentence id of
				// exactly "C" back to this context sentence.
				busFreeDialog.Context.Text = Core.GetBusinessSentence(this._activityId,
					((AIFreeDialog)this.ContentObject).Context.Context, this._activityId + "_" +
					visualType + "_C", true, this._translationLanguages);
				// Highlights come only from the Video slice of the context sentence; without one,
				// the text has no highlighting.
				if (((AIFreeDialog)this.ContentObject).Context.Context.Slices.ContainsKey(Enumerations.SliceType.Video))
				{
					foreach (Selvivik.EditorialContent.Exploitation.Zone zone in ((Selvivik.EditorialContent.Exploitation.SliceCollection)((AIFreeDialog)this.ContentObject).Context.Context.Slices[Enumerations.SliceType.Video]).Slices)
					{
						highlight = new Highlighting();
						highlight.BeginIndex = zone.IndexStart;
						highlight.EndIndex = zone.IndexEnd;
						// The first value of each zone selects the highlight type. Any value other
						// than mouth or body throws, and the general catch below rewraps it, so
						// callers find the specific message in the inner exception.
						if (zone.Values[0] == (int)Enumerations.HighLightType.Mouth)
						{
							highlight.TypeOfHighlighting = Selvivik.TellMeMore.BusinessData.Content.Global.HighlightingType.Mouth;
						}
						else if (zone.Values[0] == (int)Enumerations.HighLightType.Body)
						{
							highlight.TypeOfHighlighting = Selvivik.TellMeMore.BusinessData.Content.Global.HighlightingType.Body;
						}
						else
						{
							throw new ContentMappingException("Unknown type of highlighting in free dialog.");
						}
						busFreeDialog.Context.Text.Highlighting.Add(highlight);
					}
				}

				// Icon and background image are always mapped. The video introduction and
				// foreground image are optional and are set only when present with a non-zero id;
				// otherwise the business object's own values are left in place.
				busFreeDialog.Context.Icon.MediumType = MediumType.Picture;
				busFreeDialog.Context.Icon.Reference = Core.GetMediumIdForPresentation(this._activityId, ((AIFreeDialog)this.ContentObject).Context.Icon.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
				busFreeDialog.Context.BackgroundImage.MediumType = MediumType.Picture;
				busFreeDialog.Context.BackgroundImage.Reference = Core.GetMediumIdForPresentation(this._activityId, ((AIFreeDialog)this.ContentObject).Context.BackgroundImage.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
				if (((AIFreeDialog)this.ContentObject).Context.VideoIntroduction != null && ((AIFreeDialog)this.ContentObject).Context.VideoIntroduction.Id != 0)
				{
					busFreeDialog.Context.VideoIntroduction = new Selvivik.TellMeMore.Types.Medium();
					busFreeDialog.Context.VideoIntroduction.MediumType = MediumType.Video;
					busFreeDialog.Context.VideoIntroduction.Reference = Core.GetMediumIdForPresentation(this._activityId, ((AIFreeDialog)this.ContentObject).Context.VideoIntroduction.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Video);
				}
				if (((AIFreeDialog)this.ContentObject).Context.ForegroundImage != null && ((AIFreeDialog)this.ContentObject).Context.ForegroundImage.Id != 0)
				{
					busFreeDialog.Context.ForegroundImage = new Selvivik.TellMeMore.Types.Medium();
					busFreeDialog.Context.ForegroundImage.MediumType = MediumType.Picture;
					busFreeDialog.Context.ForegroundImage.Reference = Core.GetMediumIdForPresentation(this._activityId, ((AIFreeDialog)this.ContentObject).Context.ForegroundImage.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
				}
			}
			catch (System.InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (System.Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}

			return busFreeDialog;
		}

		/// <summary>
		/// Describes one objective. Its id is the activity id with the visual-type integer appended
		/// as text, and its items are the objective's questions.
		/// </summary>
		SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
		{
			Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.SubActivityFreeDialogue busSubFreeDialog;
			
			try
			{				
				busSubFreeDialog = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.SubActivityFreeDialogue();
				int visualType = (int)AuralFreeDialoguePedagogicalType.VisualDialog;
				busSubFreeDialog.ActivityId = new SelvivikId(this._activityId.ToString() + visualType);
				busSubFreeDialog.Index = subActivityIndex;
				// root item
				FreeDialogueObjective objective = ((AIFreeDialog)this.ContentObject).Objectives[busSubFreeDialog.Index];
				int qIndex = 0;
				// Every question flagged StartQuestion becomes an entry point, so the root list
				// can be empty or hold several indexes. qIndex counts every question, so each
				// entry is the question's position in the full list.
				foreach (FreeDialogueQuestion question in objective.Questions)
				{
					if (question.StartQuestion)
					{
						busSubFreeDialog.RootSubActivityItemIndexes.Add(qIndex);
					}
					qIndex++;
				}
				busSubFreeDialog.NumberOfSubActivityItems = objective.Questions.Count;
			}
			catch (System.InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (System.Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}

			return busSubFreeDialog;
		}

		/// <summary>
		/// Builds one question of one objective. It collects the answer patterns (question-specific
		/// first, then objective-wide), the computer's opening messages, and the suggested answers
		/// from good patterns.
		/// </summary>
		public Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.SubActivityItemFreeDialogue GetSubActivityItem(int subActivityIndex, int subActivityItemIndex)
		{
			int visualType = (int)AuralFreeDialoguePedagogicalType.VisualDialog;
			Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.SubActivityItemFreeDialogue busSubActItemFreeDialog;
			FreeDialogueQuestion question;
			Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern defaultPattern;
			
			try
			{				
				busSubActItemFreeDialog = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.SubActivityItemFreeDialogue();
				question = ((AIFreeDialog)this.ContentObject).Objectives[subActivityIndex].Questions[subActivityItemIndex];

				busSubActItemFreeDialog.Index = subActivityItemIndex;
				
				// patterns
				defaultPattern = null;
				foreach (Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern pattern in this.GetBusinessPatterns(question.Patterns, subActivityIndex, subActivityItemIndex))
				{
					if (string.IsNullOrEmpty(pattern.Transcription))
					{
						defaultPattern = pattern;
					}
					else
					{
						busSubActItemFreeDialog.Patterns.Add(pattern);
					}
				}
				// Objective-wide patterns use question index -1, so their reply keys take the "GR"
				// form instead of "R".
				foreach (Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern pattern in this.GetBusinessPatterns(((AIFreeDialog)this.ContentObject).Objectives[subActivityIndex].Patterns, subActivityIndex, -1))
				{
					if (string.IsNullOrEmpty(pattern.Transcription))
					{
						defaultPattern = pattern;
					}
					else
					{
						busSubActItemFreeDialog.Patterns.Add(pattern);
					}
				}
				// The single default goes after every transcribed pattern. Example: question
				// patterns [A, ""] and objective patterns [B, ""] give A, B, then the objective's
				// empty-transcription pattern.
				if (defaultPattern != null)
				{
					busSubActItemFreeDialog.Patterns.Add(defaultPattern);
				}

				// computer question
				foreach (FreeDialogueMessage msg in question.Messages)
				{
					Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorReply busFreeDialogMsg = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorReply();
					// ComputerQuestion.Count before each Add equals the message's position in
					// question.Messages. The "objective|M|question|message" suffix therefore
					// resolves back to this message in GetSentenceFromId.
					busFreeDialogMsg.Message = Core.GetBusinessSentence(this._activityId, msg.Sentence, this._activityId + "_" +
						visualType + "_" + subActivityIndex + "|M|" + subActivityItemIndex + "|" + busSubActItemFreeDialog.ComputerQuestion.Count, true, this._translationLanguages);
					busFreeDialogMsg.RobotActorIdentityIndex = msg.RobotActorIdentityIndex;
					busFreeDialogMsg.MessageForActorType = this.GetBusinessActorType(msg.MessageForActorType);
					busFreeDialogMsg.BackgroundImage.MediumType = MediumType.Picture;
					busFreeDialogMsg.BackgroundImage.Reference = Core.GetMediumIdForPresentation(this._activityId, msg.BackgroundImage.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
					foreach (Selvivik.EditorialContent.Exploitation.Medium img in msg.ForegroundImages)
					{
						Selvivik.TellMeMore.Types.Medium foregr = new Selvivik.TellMeMore.Types.Medium();
						foregr.MediumType = MediumType.Picture;
						foregr.Reference = Core.GetMediumIdForPresentation(this._activityId, img.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
						busFreeDialogMsg.ForegroundImages.Add(foregr);
					}
					busSubActItemFreeDialog.ComputerQuestion.Add(busFreeDialogMsg);
				}

				// suggested answers
				int pIndex = 0;
				int pbIndex;
				foreach (FreeDialoguePattern pattern in question.Patterns)
				{
					// Only patterns marked GoodPattern contribute suggested answers.
					if (pattern.GoodPattern)
					{
						pbIndex = 0;
						foreach (Sentence answer in pattern.SuggestedAnswers)
						{
							busSubActItemFreeDialog.SuggestedAnswers.Add(Core.GetBusinessSentence(this._activityId, answer, this._activityId + "_" +
								visualType + "_" + subActivityIndex + "|P|" + subActivityItemIndex + "|" + pIndex + "|" + pbIndex, true, this._translationLanguages));
							pbIndex++;
						}
					}
					pIndex++;
				}
				// Reset so objective-wide patterns are numbered from zero for the "GP" key, which
				// carries no question index.
				pIndex = 0;
				foreach (FreeDialoguePattern pattern in ((AIFreeDialog)this.ContentObject).Objectives[subActivityIndex].Patterns)
				{
					if (pattern.GoodPattern)
					{
						pbIndex = 0;
						foreach (Sentence answer in pattern.SuggestedAnswers)
						{
							busSubActItemFreeDialog.SuggestedAnswers.Add(Core.GetBusinessSentence(this._activityId, answer, this._activityId + "_" +
								visualType + "_" + subActivityIndex + "|GP|" + pIndex + "|" + pbIndex, true, this._translationLanguages));
							pbIndex++;
						}
					}
					pIndex++;
				}
			}
			catch (System.InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (System.Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}

			return busSubActItemFreeDialog;
		}

		#endregion

		#region IContextualFormReader Members

		/// <summary>
		/// Lists the glossary-link spans of the bound sentence. When the sentence has no
		/// glossary-link slice, the result is an empty collection.
		/// </summary>
		Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
		{
			Sentence sentence;
			Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition> formsDictionary;

			try
			{
				formsDictionary = new Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition>();
				// get sentence by sentence id
				if (this._sentenceId != null && this._sentenceId.ToString() != null)
				{
					sentence = this.GetSentenceFromId(this._sentenceId);
				}
				else
				{
					throw new ContentMappingException("Sentence ID is null");
				}

				int sliceIndex = 0;
				if (sentence.Slices.ContainsKey(Enumerations.SliceType.GlossaryLink))
				{
					foreach (GlossaryLink glossaryLink in ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.GlossaryLink]).Slices)
					{
						Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition cflink = new Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition();
						cflink.BeginIndex = glossaryLink.IndexStart;
						cflink.EndIndex = glossaryLink.IndexEnd;
						// The form id is the link's zero-based position among the glossary-link
						// slices, written with the invariant culture. Example: the third link gets
						// "2", which GetGlossarizedContextualForm and GetGlossaryLink parse back
						// to an index.
						cflink.FormId = new SelvivikId(sliceIndex.ToString(CultureInfo.InvariantCulture));
						formsDictionary.Add(cflink);
						sliceIndex++;
					}
				}
			}
			catch (System.InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (System.Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
			return formsDictionary;
		}

		/// <summary>
		/// Resolves a form id produced by GetPositionsOfContextualForms. A non-numeric id is
		/// rejected before the shared glossarized-form builder is called.
		/// </summary>
		Selvivik.TellMeMore.BusinessData.Content.Global.GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
		{
			Selvivik.TellMeMore.BusinessData.Content.Global.GlossarizedContextualForm busForm;

			try
			{
				// get sentence by sentence id
				Sentence sentence;
				if (this._sentenceId != null && this._sentenceId.ToString() != null)
				{
					sentence = this.GetSentenceFromId(this._sentenceId);
				}
				else
				{
					throw new ContentMappingException("Sentence ID is null");
				}

				int sliceIndex = 0;
				// The numeric form id becomes the slice index handed to the builder.
				if (int.TryParse(formId.ToString(), out sliceIndex) == false)
				{
					throw new ContentMappingException("FormId is not valid");
				}

				busForm = GetGlossarizedForm(this._activityId, this._sentenceId, formId, sentence, sliceIndex, this._translationLanguages, TellMeMore.Types.ActivityType.FreeDialogue);
			}
			catch (System.InvalidCastException ex)
			{
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			}
			catch (System.Exception ex)
			{
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
			return busForm;
		}

		/// <summary>
		/// Unlike the two methods above, this one has no try block, so content errors reach callers
		/// unwrapped. It returns the glossary link at the parsed position, or throws when the
		/// sentence has no glossary-link slices or too few of them.
		/// </summary>
		GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
		{
			Sentence sentence;
			// get sentence by sentence id
			if (this._sentenceId != null && this._sentenceId.ToString() != null)
			{
				sentence = this.GetSentenceFromId(this._sentenceId);
			}
			else
			{
				throw new ContentMappingException("Sentence ID is null");
			}

			int sliceIndex = 0;
			if (int.TryParse(formId.ToString(), out sliceIndex) == false)
			{
				throw new ContentMappingException("FormId is not valid");
			}

			if (sentence.Slices.ContainsKey(Enumerations.SliceType.GlossaryLink) && ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.GlossaryLink]).Slices != null && ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.GlossaryLink]).Slices.Count > sliceIndex)
			{
				return (GlossaryLink)((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Enumerations.SliceType.GlossaryLink]).Slices[sliceIndex];
			}
			throw new ContentMappingException("Can not find glossary link.");
		}

		#endregion

		#region ISentenceReader Members

		/// <summary>
		/// Returns the sentence that _sentenceId points to, using the same key resolution as the
		/// contextual-form methods.
		/// </summary>
		public Sentence GetContentSentence()
		{
			return this.GetSentenceFromId(this._sentenceId);
		}

		#endregion

		#region Private helper methods
		/// <summary>
		/// Resolves a sentence key back into the content model. The key is either "C" for the
		/// context sentence or parts separated by '|' whose first part is the objective index. Each
		/// kind requires an exact part count: M 4, P 5, GP 4, R 6, GR 5. A key with the wrong
		/// count, a non-numeric index, or an unknown kind throws.
		/// </summary>
		private Sentence GetSentenceFromId(SelvivikId sentenceId)
		{
			// Context
			if (sentenceId.ToString() == "C")
			{
				return ((AIFreeDialog)this.ContentObject).Context.Context;
			}

			// Example: "1|M|0|2" splits into four parts and returns message 2 of question 0 of
			// objective 1.
			string[] sntIdParts = sentenceId.ToString().Split('|');
			int idx = 0;
			if (sntIdParts.Length > 1 && int.TryParse(sntIdParts[0], out idx))
			{
				FreeDialogueObjective objective = ((AIFreeDialog)this.ContentObject).Objectives[idx];

				if (sntIdParts[1] == "M")
				{
					int tmpInt = 0;
					int tmpInt2 = 0;
					if (sntIdParts.Length == 4 && int.TryParse(sntIdParts[2], out tmpInt) && int.TryParse(sntIdParts[3], out tmpInt2))
					{
						return objective.Questions[tmpInt].Messages[tmpInt2].Sentence;
					}
					throw new ContentMappingException("Error while mapping the free dialog: invalid sentence id");
				}
				else if (sntIdParts[1] == "P")
				{
					int tmpInt = 0;
					int tmpInt2 = 0;
					int tmpInt3 = 0;
					if (sntIdParts.Length == 5 && int.TryParse(sntIdParts[2], out tmpInt) && int.TryParse(sntIdParts[3], out tmpInt2) && int.TryParse(sntIdParts[4], out tmpInt3))
					{
						// Pattern and answer positions here are the same positions the
						// suggested-answer keys counted in GetSubActivityItem.
						return objective.Questions[tmpInt].Patterns[tmpInt2].SuggestedAnswers[tmpInt3];
					}
					throw new ContentMappingException("Error while mapping the free dialog: invalid sentence id");
				}
				else if (sntIdParts[1] == "GP")
				{
					int tmpInt2 = 0;
					int tmpInt3 = 0;
					if (sntIdParts.Length == 4 && int.TryParse(sntIdParts[2], out tmpInt2) && int.TryParse(sntIdParts[3], out tmpInt3))
					{
						return objective.Patterns[tmpInt2].SuggestedAnswers[tmpInt3];
					}
					throw new ContentMappingException("Error while mapping the free dialog: invalid sentence id");
				}
				else if (sntIdParts[1] == "R")
				{
					int tmpInt = 0;
					int tmpInt2 = 0;
					int tmpInt3 = 0;
					int tmpInt4 = 0;
					if (sntIdParts.Length == 6 && int.TryParse(sntIdParts[2], out tmpInt) && int.TryParse(sntIdParts[3], out tmpInt2) && int.TryParse(sntIdParts[4], out tmpInt3) && int.TryParse(sntIdParts[5], out tmpInt4))
					{
						// Example: "0|R|3|1|0|2" returns message 2 of answer 0 of pattern 1 of
						// question 3 of objective 0, matching the indexes built in
						// GetBusinessPatterns.
						return objective.Questions[tmpInt].Patterns[tmpInt2].Answers[tmpInt3].Answers[tmpInt4].Sentence;
					}
					throw new ContentMappingException("Error while mapping the free dialog: invalid sentence id");
				}
				else if (sntIdParts[1] == "GR")
				{
					int tmpInt2 = 0;
					int tmpInt3 = 0;
					int tmpInt4 = 0;
					if (sntIdParts.Length == 5 && int.TryParse(sntIdParts[2], out tmpInt2) && int.TryParse(sntIdParts[3], out tmpInt3) && int.TryParse(sntIdParts[4], out tmpInt4))
					{
						return objective.Patterns[tmpInt2].Answers[tmpInt3].Answers[tmpInt4].Sentence;
					}
					throw new ContentMappingException("Error while mapping the free dialog: invalid sentence id");
				}
				// Reached when the second part names none of the five known kinds.
				throw new ContentMappingException("Error while mapping the free dialog: invalid sentence id");
			}
			// Reached for a single-part key other than "C" or a non-numeric objective part.
			throw new ContentMappingException("Error while mapping the free dialog: invalid sentence id");
		}

		/// <summary>
		/// First name and role are optional in the character information and are left at the
		/// business object's values when absent. A present value that is not a string throws
		/// InvalidCastException.
		/// </summary>
		private Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorIdentity GetBusinessActorIdentity(Character character)
		{
			Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorIdentity busActId = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorIdentity();
			if (character.Information.ContainsKey(Enumerations.CharacterInformation.FirstName))
			{
				busActId.FirstName = (string)character.Information[Enumerations.CharacterInformation.FirstName];
			}
			if (character.Information.ContainsKey(Enumerations.CharacterInformation.Role))
			{
				busActId.Role = (string)character.Information[Enumerations.CharacterInformation.Role];
			}
			busActId.Picture.MediumType = MediumType.Picture;
			busActId.Picture.Reference = Core.GetMediumIdForPresentation(this._activityId, character.Image.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
			busActId.TypeOfActor = this.GetBusinessActorType(character.ActorType);
			return busActId;
		}

		/// <summary>
		/// Only Bad, Good and Ok are mapped; any other status throws.
		/// </summary>
		private Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialogueAnswerStatus GetBusinessAnswerStatus(Enumerations.FreeDialogueAnswerStatus status)
		{
			switch (status)
			{
				case Enumerations.FreeDialogueAnswerStatus.Bad:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialogueAnswerStatus.Bad;
				case Enumerations.FreeDialogueAnswerStatus.Good:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialogueAnswerStatus.Good;
				case Enumerations.FreeDialogueAnswerStatus.Ok:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialogueAnswerStatus.Ok;
				default:
					throw new ContentMappingException("Unknown FreeDialogueAnswerStatus");
			}
		}

		/// <summary>
		/// Most values map to the business value of the same name; Adult becomes Grownup and
		/// YoungChild becomes Child. Any value not listed throws.
		/// </summary>
		private Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType GetBusinessActorType(Enumerations.FreeDialogueActorType actorType)
		{
			switch (actorType)
			{
				case Enumerations.FreeDialogueActorType.Adult:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.Grownup;
				case Enumerations.FreeDialogueActorType.Dog:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.Dog;
				case Enumerations.FreeDialogueActorType.OldPeople:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.OldPeople;
				case Enumerations.FreeDialogueActorType.YoungChild:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.Child;
				case Enumerations.FreeDialogueActorType.Student:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.Student;
				case Enumerations.FreeDialogueActorType.Teenager:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.Teenager;
				case Enumerations.FreeDialogueActorType.YoungAdult:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.YoungAdult;
				case Enumerations.FreeDialogueActorType.MainCharacter:
					return Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.MainCharacter;
				default:
					throw new ContentMappingException("Unknown FreeDialogueMessageType");
			}
		}

		/// <summary>
		/// Converts patterns into business patterns. Each carries its transcription and a list of
		/// computer answers, each with a next-question index, a status and its reply messages.
		/// </summary>
		private Collection<Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern> GetBusinessPatterns(Collection<FreeDialoguePattern> patterns, int objectiveIndex, int questionIndex)
		{
			int visualType = (int)AuralFreeDialoguePedagogicalType.VisualDialog;
			Collection<Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern> busPatterns = new Collection<Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern>();
			foreach (FreeDialoguePattern pattern in patterns)
			{
				Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern busPattern = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.FreeDialoguePattern();
				busPattern.Transcription = pattern.Transcription;
				foreach (FreeDialogueAnswer answer in pattern.Answers)
				{
					Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ComputerAnswer comAnswer = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ComputerAnswer();
					comAnswer.NextSubActivityItemIndex = answer.NextQuestion;
					comAnswer.AnswerStatus = this.GetBusinessAnswerStatus(answer.Status);
					foreach (FreeDialogueMessage msg in answer.Answers)
					{
						Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorReply busFreeDialogMsg = new Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorReply();
						// question index -1 corresponds to a general pattern (outside of the question)
						if (questionIndex >= 0)
						{
							// The three counts are read before their Adds, so they equal the
							// current pattern, answer and message positions. Example: the first
							// message of the second answer of the first pattern in question 3 of
							// objective 0 gets suffix "0|R|3|0|1|0".
							busFreeDialogMsg.Message = Core.GetBusinessSentence(this._activityId, msg.Sentence, this._activityId + "_" +
								visualType + "_" + objectiveIndex + "|R|" + questionIndex + "|" + busPatterns.Count + "|" + busPattern.ComputerAnswers.Count + "|" +
								comAnswer.Answer.Count, true, this._translationLanguages);
						}
						else
						{
							busFreeDialogMsg.Message = Core.GetBusinessSentence(this._activityId, msg.Sentence, this._activityId + "_" +
								visualType + "_" + objectiveIndex + "|GR|" + busPatterns.Count + "|" + busPattern.ComputerAnswers.Count + "|" +
								comAnswer.Answer.Count, true, this._translationLanguages);
						}
						busFreeDialogMsg.RobotActorIdentityIndex = msg.RobotActorIdentityIndex;
						busFreeDialogMsg.MessageForActorType = this.GetBusinessActorType(msg.MessageForActorType);
						busFreeDialogMsg.BackgroundImage.MediumType = MediumType.Picture;
						busFreeDialogMsg.BackgroundImage.Reference = Core.GetMediumIdForPresentation(this._activityId, msg.BackgroundImage.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
						foreach (Selvivik.EditorialContent.Exploitation.Medium img in msg.ForegroundImages)
						{
							Selvivik.TellMeMore.Types.Medium foregr = new Selvivik.TellMeMore.Types.Medium();
							foregr.MediumType = MediumType.Picture;
							foregr.Reference = Core.GetMediumIdForPresentation(this._activityId, img.Id, Enumerations.ActivityType.FreeDialog, Enumerations.MediumType.Picture);
							busFreeDialogMsg.ForegroundImages.Add(foregr);
						}
						comAnswer.Answer.Add(busFreeDialogMsg);
					}
					busPattern.ComputerAnswers.Add(comAnswer);
				}
				busPatterns.Add(busPattern);
			}
			return busPatterns;
		}
		#endregion

		#region Private fields

		/// <summary>
		/// Holds only the first 20 characters of the id passed to the constructor. Every media,
		/// link and sentence key derives from it.
		/// </summary>
		private SelvivikId				_activityId;
		/// <summary>
		/// Passed through to every sentence and grammar-link mapping call.
		/// </summary>
		private Collection<string>      _translationLanguages;
		/// <summary>
		/// Used only when resolving sentences for the contextual-form and sentence readers; the
		/// activity and sub-activity mapping ignore it.
		/// </summary>
		private SelvivikId				_sentenceId;

		#endregion
	}
}
