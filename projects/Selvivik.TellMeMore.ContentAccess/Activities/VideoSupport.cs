/*
 * Maps a video-support activity from its content object, cast to Ed.AIAudioVideo, into business
 * objects. These are the activity with its title, video medium and links, one sub-activity per
 * script paragraph with its text-to-audio timings, and the glossary links inside one chosen
 * sentence. The constructor stores the 20-character activity id, the translation languages and a
 * sentence id, then calls base.GenerateContentObject so every reader method that reads
 * base.ContentObject runs after it. The sentence id selects the title or a script paragraph, and
 * the three contextual-form methods all resolve it through GetSentenceFromId. Form ids are ordinal
 * positions in that sentence's glossary slices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Binary = Selvivik.TellMeMore.BusinessData.Content.VideoSupport;
using Ed = Selvivik.EditorialContent.Exploitation;
using ActivityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
	internal sealed class VideoSupport : Core, IVideoSupport
	{
		//Members
		private SelvivikId _activityId;
		private System.Collections.ObjectModel.Collection<string> _translationLanguages;
		/// <summary>
		/// Selects the sentence for the contextual-form methods: "T" for the title or "P" plus a
		/// paragraph index such as "P2"; the three IContextualFormReader methods reject a null id
		/// with ContentMappingException.
		/// </summary>
		private SelvivikId _sentenceId;

		#region Constructor
		internal VideoSupport(SelvivikId activityId, System.Collections.ObjectModel.Collection<string> translationLanguages, SelvivikId sentenceId)
		{
			_activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
			// Kept as given, course culture included if present, and the caller's collection
			// itself is stored, so later changes to it are seen here.
			_translationLanguages = translationLanguages;
			_sentenceId = sentenceId;

			base.GenerateContentObject(_activityId);
		}
		#endregion

		#region IActivityReader Members

		Activity IActivityReader.GetActivity()
		{
			try {
				Binary.ActivityVideoSupport activity = new Binary.ActivityVideoSupport();

				if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20) {
					activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
					activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
				} else {
					if (_activityId == null || _activityId.ToString() == null) {
						throw new ContentMappingException("Activity Id is null");
					} else {
						throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
					}
				}

				// Each script paragraph is one sub-activity; GetSubActivity uses the index to pick
				// the paragraph.
				activity.NumberOfSubActivities = ((Ed.AIAudioVideo)base.ContentObject).Script.Count;
				activity.NumberOfItems = base.ContentObject.NumberOfItems;

				const int subActivityTypeId = 27; //Decimal representation of the TM2009 sub-activity type id
				// The title's key is the activity id, the type 27 and T, as in <id>_27_T;
				// paragraphs use _P and their index in the same scheme.
				activity.VideoTitle = Core.GetBusinessSentence(_activityId, ((Ed.AIAudioVideo)base.ContentObject).Title, _activityId + "_" + subActivityTypeId + "_T", false, _translationLanguages);

				activity.VideoMedium.MediumType = MediumType.AudioVideo;
				activity.VideoMedium.Reference = Core.GetMediumIdForPresentation(_activityId, ((Ed.AIAudioVideo)base.ContentObject).Support.Id, ActivityType.VideoSupport, Ed.Enumerations.MediumType.AudioVideo);

				// Grammar links go through AddGrammarLink, which also takes the translation
				// languages; every other link type goes through AddActivityLinks with its activity
				// type.
				foreach (Ed.Link link in base.ContentObject.Links) {
					if (link.ActivityType == ActivityType.GrammarLink) {
						Core.AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
					} else {
						Core.AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
					}
				}

				return activity;
			} catch (InvalidCastException ex) {
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			} catch (Exception ex) {
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
		SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
		{
			try {
				const int subActivityTypeId = 27; //Decimal representation of the TM2009 sub-activity type id
				Binary.SubActivityVideoSupport subActivity = new Binary.SubActivityVideoSupport();

				// Activity id plus the digits 27 gives the 22-character sub-activity id.
				subActivity.ActivityId = new SelvivikId(_activityId.ToString() + subActivityTypeId);
				subActivity.Index = subActivityIndex;

				Ed.AIAudioVideo contentObject = (Ed.AIAudioVideo)base.ContentObject;

				Ed.Paragraph script = contentObject.Script[subActivity.Index];

				subActivity.Text = Core.GetBusinessSentence(_activityId, script.Text, _activityId + "_" + subActivityTypeId + "_P" + subActivityIndex, false, _translationLanguages);

				if (script.Text.Slices.ContainsKey(Ed.Enumerations.SliceType.AudioSyncSlice)) {
					foreach (Ed.Zone timeStamp in ((Ed.SliceCollection)script.Text.Slices[Ed.Enumerations.SliceType.AudioSyncSlice]).Slices) {
						// A zone spanning the whole paragraph text gives the paragraph's start
						// time, and every other zone becomes a synchronization item. With a
						// 40-character text, zone 0–39 sets StartTime and zone 5–12 adds an item
						// starting at its first value.
						if (timeStamp.IndexStart == 0 && timeStamp.IndexEnd == script.Text.Text.Length - 1) {
							subActivity.StartTime = timeStamp.Values[0];
						} else {
							Binary.TextSynchronizationItem textSynchronizationItem = new Binary.TextSynchronizationItem();
							textSynchronizationItem.BeginIndex = timeStamp.IndexStart;
							textSynchronizationItem.EndIndex = timeStamp.IndexEnd;
							textSynchronizationItem.StartTime = timeStamp.Values[0];
							subActivity.TextSynchronization.Add(textSynchronizationItem);
						}
					}
				}

				return subActivity;
			} catch (InvalidCastException ex) {
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			} catch (Exception ex) {
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
		#endregion

		#region IContextualFormReader Members
		System.Collections.ObjectModel.Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
		{
			try {
				Ed.Sentence sentence;
				System.Collections.ObjectModel.Collection<ContextualFormPosition> positions = new System.Collections.ObjectModel.Collection<ContextualFormPosition>();
				if (_sentenceId != null && _sentenceId.ToString() != null) {
					sentence = GetSentenceFromId(_sentenceId);
				} else {
					throw new ContentMappingException("Sentence ID is null");
				}

				int formCount = 0;
				if (sentence.Slices.ContainsKey(Ed.Enumerations.SliceType.GlossarySlice)) {
					foreach (Ed.GlossaryLink glossaryLink in ((Ed.SliceCollection)sentence.Slices[Ed.Enumerations.SliceType.GlossarySlice]).Slices) {
						ContextualFormPosition position = new ContextualFormPosition();
						position.BeginIndex = glossaryLink.IndexStart;
						position.EndIndex = glossaryLink.IndexEnd;
						// Form ids are the zero-based position of the glossary link as an
						// invariant-culture string, "0", "1" and so on, which the other reader
						// methods parse back into that position.
						position.FormId = new SelvivikId(formCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
						positions.Add(position);

						formCount++;
					}
				}

				return positions;
			} catch (InvalidCastException ex) {
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			} catch (Exception ex) {
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
		GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
		{
			try {
				Ed.Sentence sentence;

				if (_sentenceId != null && _sentenceId.ToString() != null) {
					sentence = GetSentenceFromId(_sentenceId);
				} else {
					throw new ContentMappingException("Sentence ID is null");
				}

				int change = 0;
				// The form id must parse as an integer and is passed on as the glossary link's
				// position in the sentence.
				if (!int.TryParse(formId.ToString(), out change)) {
					throw new ContentMappingException("FormId is not valid");
				}

				return Core.GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, change, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.VideoSupport);
			} catch (InvalidCastException ex) {
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			} catch (Exception ex) {
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
		/// <summary>
		/// Has no try block, so ContentMappingException and any other exception reach the caller
		/// unwrapped.
		/// </summary>
		Ed.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
		{
			Ed.Sentence sentence;

			if (_sentenceId != null && _sentenceId.ToString() != null) {
				sentence = GetSentenceFromId(_sentenceId);
			} else {
				throw new ContentMappingException("Sentence ID is null");
			}

			int change = 0;
			if (!int.TryParse(formId.ToString(), out change)) {
				throw new ContentMappingException("FormId is not valid");
			}

			// Returns the link at the form's position only when the sentence's glossary slices
			// hold more entries than that position; position 2 needs at least three links.
			if (sentence.Slices.ContainsKey(Ed.Enumerations.SliceType.GlossarySlice) && ((Ed.SliceCollection)sentence.Slices[Ed.Enumerations.SliceType.GlossarySlice]).Slices != null && ((Ed.SliceCollection)sentence.Slices[Ed.Enumerations.SliceType.GlossarySlice]).Slices.Count > change) {
				return (Ed.GlossaryLink)((Ed.SliceCollection)sentence.Slices[Ed.Enumerations.SliceType.GlossarySlice]).Slices[change];
			} else {
				throw new ContentMappingException("Can not find glossary link.");
			}
		}

		public Ed.Sentence GetContentSentence()
		{
			return GetSentenceFromId(_sentenceId);
		}
		private Ed.Sentence GetSentenceFromId(SelvivikId sentenceId)
		{
			// Prefixes are compared case-insensitively, so "t" and "p3" also resolve; "P3" drops
			// the first character and returns the text of script paragraph 3. Any other prefix, or
			// a non-numeric rest such as "Px", throws ContentMappingException.
			if (sentenceId.ToString().StartsWith("T", StringComparison.OrdinalIgnoreCase)) {
				return ((Ed.AIAudioVideo)base.ContentObject).Title;
			} else if (sentenceId.ToString().StartsWith("P", StringComparison.OrdinalIgnoreCase)) {
				string paragraphNumber = sentenceId.ToString().Remove(0, 1);
				int paragraphNumberInt = 0;
				if (int.TryParse(paragraphNumber, out paragraphNumberInt)) {
					return ((Ed.AIAudioVideo)base.ContentObject).Script[paragraphNumberInt].Text;
				}
				throw new ContentMappingException("Error while mapping the VideoSupport: invalid sentence ID");
			}

			throw new ContentMappingException("Error while mapping the VideoSupport: invalid sentence ID");
		}

		#endregion
	}
}
