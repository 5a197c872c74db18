/*
 * Builds the grammar-link activity for a course: one activity holding a single sub-activity whose
 * grammar point, parts and subpoints are read through GrammarAccess and mapped into business
 * objects. The constructor fixes the 20-character activity id and the translation languages, minus
 * the course culture, and both reader methods rely on that state. GetSubActivity emits one
 * GrammarPart per course-culture image. When a translation language has media in every part, it
 * also emits a parallel set of translated parts. Cache, deserialization and other failures are
 * rethrown as the content-access exception types.
 */
using System;
using System.Collections.Generic;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.Types;
using Binary = Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Ed = Selvivik.EditorialContent.Exploitation;
using MediumType = Selvivik.TellMeMore.Types.MediumType;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
	internal sealed class GrammarLink : IGrammarLink
	{
		private SelvivikId _activityId;
		private System.Collections.ObjectModel.Collection<string> _translationLanguages;

		#region Constructor
		/// <summary>
		/// Substring(0, 20) throws for ids shorter than 20 characters, so such ids fail here. The
		/// course culture comes from the first two characters and is dropped from the translation
		/// languages, so a list of the course culture plus two others keeps only those two, in
		/// their order; duplicates are kept.
		/// </summary>
		internal GrammarLink(SelvivikId activityId, System.Collections.ObjectModel.Collection<string> translationLanguages)
		{
			_activityId = new SelvivikId(activityId.ToString().Substring(0, 20));

			string culture = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
			_translationLanguages = new System.Collections.ObjectModel.Collection<string>();
			foreach (string translationLanguage in translationLanguages) {
				if (translationLanguage != culture) {
					_translationLanguages.Add(translationLanguage);
				}
			}
		}
		#endregion

		#region IActivityReader Members
		/// <summary>
		/// Only checks the id and fills the language fields; the counts stay at one, matching
		/// GetSubActivity, which puts the whole grammar point into a single sub-activity.
		/// </summary>
		Activity IActivityReader.GetActivity()
		{
			try {
				Binary.ActivityGrammarLink activity = new Binary.ActivityGrammarLink();

				if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20) {
					activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
					activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
				} else {
					// The ContentMappingException thrown in this branch is caught by the general
					// handler below and reaches the caller as the inner exception of a new
					// ContentMappingException.
					if (_activityId == null || _activityId.ToString() == null) {
						throw new ContentMappingException("Activity Id is null");
					} else {
						throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
					}
				}

				activity.NumberOfSubActivities = 1;
				activity.NumberOfItems = 1;

				return activity;
			} catch (InvalidCastException ex) {
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			} catch (Exception ex) {
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
		#endregion

		SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
		{
			try {
				string imageCulture = string.Empty;
				bool allTranslations = false;
				const int subActivityTypeId = 28; //Decimal representation of the TM2009 sub-activity type id

				Binary.SubActivityGrammarLink subActivity = new Binary.SubActivityGrammarLink();
				// The 20-character activity id followed by the digits 28 gives a 22-character
				// sub-activity id.
				subActivity.ActivityId = new SelvivikId(_activityId.ToString() + subActivityTypeId);
				subActivity.Index = subActivityIndex;

				Ed.GrammarClasses.GrammarPoint contentPoint = Selvivik.TellMeMore.ContentAccess.GrammarAccess.GetGrammarPoint(_activityId);
				string culture = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
				subActivity.GrammarPoint = new GrammarPoint();
				subActivity.GrammarPoint.PointTitle.Transcriptions.Add(TranscriptionType.None, (string)contentPoint.Titles[culture]);
				subActivity.GrammarPoint.PointTitle.Translation = Core.GetTranslationsForGrammar(_translationLanguages, contentPoint.Titles);

				System.Collections.ObjectModel.Collection<int> subPointList = new System.Collections.ObjectModel.Collection<int>();

				// Starts as a copy of the translation languages and is narrowed to those that
				// every grammar part has media for; the first survivor supplies the translated
				// images.
				System.Collections.ObjectModel.Collection<string> availableTranslationLanguage = new System.Collections.ObjectModel.Collection<string>();
				foreach (string language in _translationLanguages) {
					availableTranslationLanguage.Add(language);
				}

				foreach (string grammarPartId in contentPoint.GrammarPartListId) {
					Ed.GrammarClasses.GrammarPart contentPart = Selvivik.TellMeMore.ContentAccess.GrammarAccess.GetGrammarPart(new SelvivikId(grammarPartId));
					//Verifying that based on the part/media structure, it is possible to have translations
					foreach (string translationLanguage in _translationLanguages) {
						if (!contentPart.Media.ContainsKey(translationLanguage)) {
							availableTranslationLanguage.Remove(translationLanguage);
						}
					}
					// Once the list is empty the flag stays true, so one part lacking every
					// translation language disables translated parts for the whole point; with no
					// translation languages, the first part sets it.
					if (availableTranslationLanguage.Count == 0) {
						allTranslations = true;
					}
				}
				// imageCulture stays empty only when no language survives, and that case either
				// sets allTranslations or has no parts, so the empty value is never used as a
				// media key.
				if (availableTranslationLanguage.Count > 0) {
					imageCulture = availableTranslationLanguage[0];
				}

				foreach (string grammarPartId in contentPoint.GrammarPartListId) {
					Ed.GrammarClasses.GrammarPart contentPart = Selvivik.TellMeMore.ContentAccess.GrammarAccess.GetGrammarPart(new SelvivikId(grammarPartId));
					foreach (Ed.GrammarClasses.GrammarPartMedium contentPartImage in (System.Collections.ObjectModel.Collection<Ed.GrammarClasses.GrammarPartMedium>)contentPart.Media[culture]) {
						GrammarPart part = new GrammarPart();
						foreach (string subPointId in contentPartImage.GrammarSubPointListId) {
							int subPointNumber = 0;
							// Characters 16 and 17 of a subpoint id hold its number; "07" there
							// parses to 7.
							bool parseOk = int.TryParse(subPointId.Substring(16, 2), out subPointNumber);
							if (parseOk) {
								part.SubPointList.Add(subPointNumber);
							} else {
								throw new ContentMappingException("Invalid subpoint ID " + subPointId);
							}
							// subPointList makes each subpoint title appear once, in the order
							// first met across all parts and images, even when several images
							// refer to the same subpoint.
							if (!subPointList.Contains(subPointNumber)) {
								Ed.GrammarClasses.GrammarSubPoint contentSubPoint = Selvivik.TellMeMore.ContentAccess.GrammarAccess.GetGrammarSubPoint(_activityId, subPointNumber);
								Sentence subPointTitle = new Sentence();
								subPointTitle.Transcriptions.Add(TranscriptionType.None, (string)contentSubPoint.Title[culture]);
								subPointTitle.Translation = Core.GetTranslationsForGrammar(_translationLanguages, contentSubPoint.Title);
								subActivity.GrammarPoint.SubPointTitles.Add(subPointTitle);
								subPointList.Add(subPointNumber);
							}
						}

						part.Image.MediumType = MediumType.Image;
						part.Image.Reference = Core.GetMediumIdForPresentation(new SelvivikId(grammarPartId + culture), contentPartImage.MediumId, Ed.Enumerations.ActivityType.GrammarLink, Ed.Enumerations.MediumType.Image);

						subActivity.GrammarPoint.Parts.Add(part);
					}
					// Runs once per part: with allTranslations set, Translations is replaced by a
					// new empty collection each time; otherwise each part's translated images are
					// appended in the same part order as Parts.
					if (allTranslations) {
						subActivity.GrammarPoint.Translations = new System.Collections.ObjectModel.Collection<GrammarPart>();
					} else {
						// Translated parts repeat the subpoint numbers but add no titles; subpoint
						// titles come only from the course-culture pass.
						foreach (Ed.GrammarClasses.GrammarPartMedium contentPartImage in (System.Collections.ObjectModel.Collection<Ed.GrammarClasses.GrammarPartMedium>)contentPart.Media[imageCulture]) {
							GrammarPart part = new GrammarPart();
							part.Image.Reference = Core.GetMediumIdForPresentation(new SelvivikId(grammarPartId + imageCulture), contentPartImage.MediumId, Ed.Enumerations.ActivityType.GrammarLink, Ed.Enumerations.MediumType.Image);
							part.Image.MediumType = MediumType.Image;
							foreach (string subPointId in contentPartImage.GrammarSubPointListId) {
								int subPointNumber = 0;
								bool parseOk = int.TryParse(subPointId.Substring(16, 2), out subPointNumber);
								if (parseOk) {
									part.SubPointList.Add(subPointNumber);
								} else {
									throw new ContentMappingException("Invalid subpoint ID " + subPointId);
								}
							}

							subActivity.GrammarPoint.Translations.Add(part);
						}
					}
				}

				return subActivity;
			} catch (InvalidCastException ex) {
				throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
			} catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException ex) {
				throw new ContentAccessException("Error while accessing the grammar cache.", ex);
			} catch (Ed.ContentDeserializationException ex) {
				throw new ContentReadingException("Error during the deserialization of the binary file", ex);
			} catch (Exception ex) {
				throw new ContentMappingException("Error while mapping the content to the business classes", ex);
			}
		}
	}
}
