/*
 * Answers learning-synthesis queries for one user in one discipline, in a given interface
 * language. Each public method builds its own BoSynthesis from those three values and hands back
 * what that object computes, so calls share no state and can run in any order. The attributes on
 * each method carry the "In"/"Out" trace message formats used for performance logging.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.Tracing;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.Internationalization;

namespace Selvivik.TellMeMore.BusinessProcesses.NavigationModes
{
	/// <summary>
	/// Holds no instance fields, so the one shared instance carries nothing from one call to the
	/// next.
	/// </summary>
	public class BpSynthesis
	{
		#region Singleton

		/// <summary>
		/// Delegates to Singleton&lt;BpSynthesis&gt;; the private constructor below stops other
		/// code from creating instances with new.
		/// </summary>
		public static BpSynthesis Instance
		{
            get { return Singleton<BpSynthesis>.Instance; }
		}

		private BpSynthesis() {}

		#endregion

		/// <summary>
		/// Gets the learning time synthesis.
		/// </summary>
		[PerformanceTracking(TracingCategory.PerformanceLogging, "In: {0}.{1}: userId={2}", "Out: {0}.{1}: userId={2} Result={3}")]
        [BusinessProcessExceptionAspect]
		public SynthesisOfConnections GetLearningTimesSynthesis(SelvivikId userId, SelvivikId disciplineId, string interfaceLanguage)
		{
			// Created empty first because its WeeklyWork collection is filled in place rather than
			// assigned.
			SynthesisOfConnections synthesisOfConnections = new SynthesisOfConnections();

			// A fresh BoSynthesis per request ties every figure below to the same user, discipline
			// and language.
			BoSynthesis boSynthesis = new BoSynthesis(userId, disciplineId, interfaceLanguage);
			
			// Adds the weekly entries into the collection it is given instead of returning a new
			// one.
			boSynthesis.FillWorkOnWeeks(synthesisOfConnections.WeeklyWork);

			// Each of these durations and dates comes from the same BoSynthesis and is copied onto
			// the result unchanged.
			synthesisOfConnections.StartOfLearning = boSynthesis.GetStartOfLearningDate();
			synthesisOfConnections.LearningDuration = boSynthesis.GetLearningDuration();
            synthesisOfConnections.LearningDurationInActivities = boSynthesis.GetLearningDurationInActivities();
            synthesisOfConnections.LearningDurationInLibrary = boSynthesis.GetLearningDurationInLibrary();
            synthesisOfConnections.OtherLearningDuration = boSynthesis.GetOtherLearningDuration();
            synthesisOfConnections.RecommendedWorkTimeThreshold = boSynthesis.GetRecommendedWorkTimeThreshold();

			// Returned even when the user has no recorded work, in which case the values are
			// whatever BoSynthesis yields for that case.
			return synthesisOfConnections;
		}

        /// <summary>
        /// Gets all skills worked by user.
        /// </summary>
		[PerformanceTracking(TracingCategory.PerformanceLogging, "In: {0}.{1}: userId={2}", "Out: {0}.{1}: userId={2} Result={3}")]
        [BusinessProcessExceptionAspect]
		public IList<SynthesisOfSkill> GetSkillsWork(SelvivikId userId, SelvivikId disciplineId, string interfaceLanguage)
		{
			BoSynthesis boSynthesis = new BoSynthesis(userId, disciplineId, interfaceLanguage);

            // The list is returned exactly as BoSynthesis builds it, with no filtering or sorting
            // here.
            return boSynthesis.GetSkillsWork();
        }

        /// <summary>
        /// Gets all worked levels.
        /// </summary>
        /// <param name="userId">The user id.</param>
		[PerformanceTracking(TracingCategory.PerformanceLogging, "In: {0}.{1}: userId={2}", "Out: {0}.{1}: userId={2} Result={3}")]
        [BusinessProcessExceptionAspect]
        public IList<Level> GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId, string interfaceLanguage)
        {
			BoSynthesis boSynthesis = new BoSynthesis(userId, disciplineId, interfaceLanguage);

            // Same pass-through pattern: the levels list comes straight from BoSynthesis.
            return boSynthesis.GetWorkedLevels();
        }

        /// <summary>
        /// Gets the synthesis of access notions.
        /// </summary>
		[PerformanceTracking(TracingCategory.PerformanceLogging, "In: {0}.{1}: userId={2}", "Out: {0}.{1}: userId={2} Result={3}")]
        [BusinessProcessExceptionAspect]
        public Collection<SynthesisOfAccessedNotion> GetSynthesisOfAccessNotions(SelvivikId userId, SelvivikId disciplineId, string interfaceLanguage)
        {
			BoSynthesis boSynthesis = new BoSynthesis(userId, disciplineId, interfaceLanguage);

            // Returned as the Collection BoSynthesis produces, without copying.
            return boSynthesis.GetSynthesisOfAccessNotions();
        }

        /// <summary>
        /// Gets the paginated accessed notions.
        /// </summary>
        /// <param name="notionType">Type of the notion.</param>
		[PerformanceTracking(TracingCategory.PerformanceLogging, "In: {0}.{1}: interfaceLanguage={2}", "Out: {0}.{1}: interfaceLanguage={2}")]
        [BusinessProcessExceptionAspect]
        public Collection<AccessedNotion> GetPaginatedAccessedNotions(SelvivikId userId, SelvivikId disciplineId, NotionType notionType, int pageNumber, string interfaceLanguage)
        {
			BoSynthesis boSynthesis = new BoSynthesis(userId, disciplineId, interfaceLanguage);

			// notionType and pageNumber are passed on unchecked; any range rule for pageNumber is
			// applied by BoSynthesis, not here.
			return boSynthesis.GetPaginatedAccessedNotions(notionType, pageNumber);
        }
	}
}
