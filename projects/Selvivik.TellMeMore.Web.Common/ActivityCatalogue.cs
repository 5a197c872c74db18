using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using System.Web.UI;

using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using Selvivik.TellMeMore.BusinessData.Navigation.Tracking;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.Types;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// Anything related to guided sequences, and level management is done here.
    /// </summary>
    public static class ActivityCatalogue
    {
        #region Sequence dashboard
        /// <summary>
        /// Gets the sequences for a given level.
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="disciplineId">the id of the level's discipline</param>
        /// <param name="levelId">the id of the level whose sequences need to be loaded</param>
        /// <param name="interfaceLanguage">language used in the UI</param>
        /// <returns>a collection with the sequences for a given level</returns>
        public static Collection<Sequence> GetSequences(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId, string interfaceLanguage)
        {
            // Every lookup in this class follows one error pattern: a business failure is shown on
            // the current page as a localized message, then rethrown as a PresentationException
            // that wraps the original, so the caller still has to handle the exception even though
            // the user has already seen the message.
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "GetSequences: userId {0},diciplineId {1}, levelId {2},interfaceLanguage {3}",
                  userId, disciplineId, levelId, interfaceLanguage));
                return BpGuidedMode.Instance.GetDashboardOfSequencesForLevel(userId, disciplineId, levelId, interfaceLanguage);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                // The handler is cast with "as", so outside a Web Forms page, for example in a
                // plain handler or a web service, currentPage is null, and MessageUtility.Error
                // receives that null.
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_SEQUENCE_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                // The localized text goes into the exception message and the business exception
                // stays as the inner exception, so logs keep the underlying cause while the UI
                // shows the resource string.
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// it returns the sequence id to be used as a starting point
        /// </summary>
        /// <param name="userId">user's id</param>
        /// <param name="disciplineId">id of the discipline that is selected now</param>
        /// <returns>the sequence id to start with, or an empty id if none was found</returns>
        public static SelvivikId GetSuggestedSequenceId(SelvivikId userId, SelvivikId disciplineId)
        {
            // A missing record is the one failure here that is not treated as an error for the
            // page: it is logged and turned into an empty id, so callers have to check for
            // SelvivikId.Empty before starting a sequence.
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "GetSuggestedSequenceId: userId {0},diciplineId {1}",
                    userId, disciplineId));
                return BpGuidedMode.Instance.GetSequenceToStartWith(userId, disciplineId);
            }
            catch (DataAccessRecordNotFoundException ex)
            {
                LogUIFactory.Current.Error(string.Format(CultureInfo.InvariantCulture, "GetSuggestedSequenceId: userId {0},diciplineId {1}",
                    userId, disciplineId), ex);
                // Nothing is shown on the page for this case; the empty id is the only signal that
                // no starting sequence was found.
                return SelvivikId.Empty;
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                // Any other business failure takes the usual path: the message is shown and a
                // PresentationException is thrown.
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_SEQUENCE_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// gets the current level where the user is
        /// </summary>
        /// <param name="userId">user's id</param>
        /// <param name="disciplineId">id of the discipline that is selected now</param>
        /// <returns>the id of the current level</returns>
        public static SelvivikId GetCurrentLevelId(SelvivikId userId, SelvivikId disciplineId)
        {
            try
            {
                // This debug entry reuses the "GetSuggestedSequenceId" label, so in the log, calls
                // from this method look like calls from that one.
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "GetSuggestedSequenceId: userId {0},diciplineId {1}",
                    userId, disciplineId));
                return BpGuidedMode.Instance.GetCurrentLevel(userId, disciplineId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_SEQUENCE_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// It retrieves the user id and the discipline selected in order to calculate the current level
        /// </summary>
        /// <returns>the id of the current level for the user and the discipline selected</returns>
        public static SelvivikId GetCurrentLevelId()
        {
            // The user comes from UserContext and the discipline from the session entry
            // CurrentDiscipline. If that session entry is missing, the id is built from whatever
            // GetSession returns, and that value goes on to the business layer unchecked.
            string userId = UserContext.UserId;
            string disciplineId = UserSession.GetSession(SessionType.CurrentDiscipline);

            // The overload is called so that logging and the error page message behave the same as
            // when the ids are passed in directly.
            return GetCurrentLevelId(new SelvivikId(userId), new SelvivikId(disciplineId));
        }

        #endregion

        #region Library
        /// <summary>
        /// Start the glossary caching.
        /// </summary>
        /// <param name="disciplineId">the discipline id</param>
        public static void StartGlossaryCaching(SelvivikId disciplineId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "StartGlossaryCaching: disciplineId {0}",
                    disciplineId));
                // The discipline id is only logged and then handed on; nothing here waits for the
                // caching or reports its result beyond a thrown business exception.
                BpLibraryMode.Instance.StartGlossaryCaching(disciplineId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                // The caching failure reuses the sequence-data message key, so the user sees the
                // same text as for a failed sequence lookup.
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_SEQUENCE_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }
        #endregion

        #region Tracking
        /// <summary>
        /// Returns the tracking view for one tracking id in the given interface language. Failures
        /// go through the same show-and-rethrow path as the other lookups.
        /// </summary>
        public static TrackingActivityView GetTrackingInfo(SelvivikId trackingId, string interfaceLanguage)
        {
            try
            {
                // The placeholder names in this format string do not match the arguments: {0} is
                // the tracking id and {1} is the interface language.
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "GetTrackingInfo: userId {0},diciplineId {1}",
                    trackingId, interfaceLanguage));
                return BpTracking.Instance.GetTrackingActivity(trackingId, interfaceLanguage);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_SEQUENCE_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }
        #endregion

        #region Sequence Contents

        /// <summary>
        /// gets the cell info for the dashboard
        /// </summary>
        /// <param name="userId">user's id</param>
        /// <param name="disciplineId">current discipline's id</param>
        /// <param name="levelId">current level's id</param>
        /// <param name="sequenceId">current sequence's id</param>
        /// <param name="interfaceLanguage">current interface language</param>
        /// <returns>a collection with cell information</returns>
        public static Collection<Cell> GetCells(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId, SelvivikId sequenceId,
            string interfaceLanguage)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture,
                    "GetCells: userId {0},diciplineId {1},leaningPathId {2},sequenceId {3},interfaceLanguage {4}",
                    userId, disciplineId, levelId, sequenceId, interfaceLanguage));
                // The business call takes its arguments in a different order (userId,
                // disciplineId, interfaceLanguage, levelId, sequenceId) from this method's own
                // parameters, so the order here has to be kept as written when editing.
                return BpGuidedMode.Instance.GetSequenceDashboard(userId, disciplineId, interfaceLanguage, levelId, sequenceId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                // From this method on, cell-level failures use the cell-data message key, not the
                // sequence-data key used above.
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// It gets the first cell that either is in progress or the first incompleted.
        /// </summary>
        /// <param name="userId">User's id</param>
        /// <param name="leaningPathId">Discipline id</param>
        /// <param name="sequenceId">Sequence's id</param>
        /// <returns>the cell id to present</returns>
        public static SelvivikId GetSuggestedStartingCell(SelvivikId userId, SelvivikId leaningPathId, SelvivikId sequenceId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture,
                    "GetSuggestedStartingCell: userId {0},leaningPathId {1},sequenceId {2}",
                    userId, leaningPathId, sequenceId));
                // The leaningPathId parameter is passed on unchanged; its own documentation says
                // it holds the discipline id.
                return BpGuidedMode.Instance.GetSuggestedStartingCell(userId, leaningPathId, sequenceId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// checking if the end of the type of activities is reached
        /// </summary>
        /// <param name="userId">user's id</param>
        /// <param name="navigationContext">the current navigation context</param>
        /// <returns>true if the end of a type of activities is reached</returns>
        public static bool NeedToHighlightTheGoToNextTypeOfActivityFunctionality(SelvivikId userId, NavigationContextGuided navigationContext)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture,
                    "NeedToHighlightTheGoToNextTypeOfActivityFunctionality: userId {0},naviagtionContext {1}",
                    userId, navigationContext));
                // A true result means the UI should make the "go to next type of activity" control
                // stand out. A failure is shown on the page and rethrown, and it is never turned
                // into false.
                return BpGuidedMode.Instance.NeedToHighlightTheGoToNextTypeOfActivityFunctionality(userId, navigationContext);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// gets the next activity in a context session
        /// </summary>
        /// <param name="navigationContext">navigation context used to determine the session id</param>
        /// <returns>a new navigation context with the info about the navigation up to the next activity in the queue</returns>
        public static NavigationContext GetNextActivity(NavigationContext navigationContext)
        {
            // Only guided and free sessions can move forward from here. Any other mode, such as
            // link or library, falls through and returns null.
            if (navigationContext.Mode == Selvivik.TellMeMore.Types.NavigationMode.Guided)
            {
                // The user id is read from UserContext, not taken as a parameter. The "as" cast
                // gives null if the Mode value does not match the real runtime type of the
                // context.
                NavigationContextGuided nextActivity = BpGuidedMode.Instance.GoToNextActivity(
                    new SelvivikId(UserContext.UserId), (navigationContext as Selvivik.TellMeMore.BusinessData.Navigation.Context.NavigationContextGuided));
                return nextActivity;
            }
            else if (navigationContext.Mode == Selvivik.TellMeMore.Types.NavigationMode.Free)
            {
                // Unlike the guided branch, the free-session result is checked for the end of its
                // instances, so the caller receives null rather than a context that points past
                // the last activity.
                NavigationContextFree nextActivity = BpFreeMode.Instance.GoToNextActivity(
               new SelvivikId(UserContext.UserId), (navigationContext as Selvivik.TellMeMore.BusinessData.Navigation.Context.NavigationContextFree));

                // A null here means the same thing as an unknown mode at the bottom of the method,
                // so callers cannot tell "finished" from "not supported".
                if (nextActivity.EndOfActivityInstances)
                {
                    //there is no next activity
                    return null;
                }

                return nextActivity;
            }

            // This branch is reached by every navigation mode other than Guided and
            // Free.
            return null;
        }

        /// <summary>
        /// Gets the next different cell
        /// </summary>
        /// <param name="navigationContext">the current navigation context</param>
        /// <returns>the next different cell</returns>
        public static Selvivik.TellMeMore.BusinessData.Navigation.Context.NavigationContextGuided GetNextDifferentCell(Selvivik.TellMeMore.BusinessData.Navigation.Context.NavigationContextGuided navigationContext)
        {
            // This method has no try/catch, so business exceptions reach the caller directly,
            // without the page message that the lookup methods show.
            NavigationContextGuided nextActivity = BpGuidedMode.Instance.GoToNextTypeOfActivity(
                new SelvivikId(UserContext.UserId), navigationContext);
            return nextActivity;
        }

        /// <summary>
        /// Gets the next incomplete activity
        /// </summary>
        /// <param name="navigationContext">the current navigation context</param>
        /// <returns>the next incomplete activity</returns>
        public static NavigationContextGuided GetNextIncompleteActivity(NavigationContextGuided navigationContext)
        {
            // Like GetNextDifferentCell, this has no error handling and takes the user from
            // UserContext.
            NavigationContextGuided nextActivity = BpGuidedMode.Instance.GoToNextIncompleteActivity(
                new SelvivikId(UserContext.UserId), navigationContext);
            return nextActivity;
        }

        /// <summary>
        /// Starts a given sequence from a given cell.
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="levelId">The level of the sequence</param>
        /// <param name="sequenceId">The sequence to start with</param>
        /// <param name="cellId">The cell to start with</param>
        /// <returns>A complete navigation context to a guided sequence activity with all the number of steps setup</returns>
        public static NavigationContextGuided StartSequence(SelvivikId userId, SelvivikId levelId, SelvivikId sequenceId, SelvivikId cellId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "StartSequence: userId {0},levelId {1}, sequenceId {2}, cellId {3}",
                    userId, levelId, sequenceId, cellId));
                // The returned context already has its step counts set up, as the summary
                // describes, so callers can use it without a further lookup.
                return BpGuidedMode.Instance.StartSequence(userId, levelId, sequenceId, cellId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// Starts a link given by the client app.
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="trackingId">The current tracking id</param>
        /// <param name="context">The current navigation context parameters</param>
        /// <param name="link">The link to be followed</param>
        /// <returns>A navigation context to the linked activity</returns>
        public static NavigationContextLink FollowLink(SelvivikId userId, SelvivikId trackingId, NavigationContext context, Link link)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture,
                    "FollowLink: userId {0},trackingId {1}, NavigationContext {2}, Link {3}",
                    userId, trackingId, context, link));
                // The current context and the tracking id are both passed on, so the business
                // layer has what it needs to link back from the followed link.
                return BpLinkMode.Instance.FollowLink(userId, trackingId, context, link);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }         
        }

        /// <summary>
        /// Starts to navigate through the conjugation of one single verb.
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="trackingId">The current tracking id</param>
        /// <param name="context">The current navigation context parameters</param>
        /// <param name="verbId">Single verb id</param>
        /// <returns>A navigation context to the conjugation of the verb</returns>
        public static NavigationContextLink GoToConjugationOfOneVerb(SelvivikId userId, SelvivikId trackingId, NavigationContext context,
            SelvivikId verbId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture,
                    "GoToConjugationOfOneVerb: userId {0},trackingId {1}, NavigationContext {2}, verbId {3}",
                    userId, trackingId, context, verbId));
                // This behaves like FollowLink but is aimed at the conjugation of a single verb;
                // it shares the same cell-data error message.
                return BpLinkMode.Instance.GoToConjugationOfOneVerb(userId, trackingId, context, verbId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage,ex);
            }
        }
      
        /// <summary>
        /// Start to play the pronunciation
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="trackingId">The current tracking id</param>
        /// <param name="context">The current navigation context parameters</param>
        /// <param name="wordId">Single word id</param>
        /// <returns>A navigation context to the pronunciation of the word</returns>
        public static NavigationContextLink GoToPronunciationOfOneWord(SelvivikId userId, SelvivikId trackingId, NavigationContext context, 
            SelvivikId wordId)
        {
            try
            {
                // The label "verbId" in this format string actually logs the word id.
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture,
                    "GoToPronunciationOfOneWord: userId {0},trackingId {1}, NavigationContext {2}, verbId {3}",
                    userId, trackingId, context, wordId));
                // The result is a link-mode context to the pronunciation of the word, built from
                // the current context and tracking id.
                return BpLinkMode.Instance.GoToPronunciationOfOneWord(userId, trackingId, context, wordId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// the activities of conjugated verbs with a link
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="disciplineId">The current discipline</param>
        /// <returns>a navigation context to verb conjugation</returns>
        public static NavigationContextLibrary StartConjugatedVerbs(SelvivikId userId, SelvivikId disciplineId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "StartConjugatedVerbs: userId {0},disciplineId {1}",
                    userId, disciplineId));
                // Each library entry point (conjugated verbs, cultural cards, glossary, grammar,
                // maps) is scoped only by user and discipline, not by level or sequence.
                return BpLibraryMode.Instance.StartConjugatedVerbs(userId, disciplineId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// the activities of cultural cards with a link
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="disciplineId">The current discipline</param>
        /// <returns>a navigation context to cultural cards</returns>
        public static NavigationContextLibrary StartCulturalCards(SelvivikId userId, SelvivikId disciplineId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "StartCulturalCards: userId {0},disciplineId {1}",
                    userId, disciplineId));
                return BpLibraryMode.Instance.StartCulturalCards(userId, disciplineId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// the activities of glossaries with a link
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="disciplineId">The current discipline</param>
        /// <returns>a navigation context to the glossary</returns>
        public static NavigationContextLibrary StartGlossary(SelvivikId userId, SelvivikId disciplineId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "StartGlossary: userId {0},disciplineId {1}",
                    userId, disciplineId));
                return BpLibraryMode.Instance.StartGlossary(userId, disciplineId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// the activities of grammar explanations with a link
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="disciplineId">The current discipline</param>
        /// <returns>a navigation context to grammar explanations</returns>
        public static NavigationContextLibrary StartGrammarExplanations(SelvivikId userId, SelvivikId disciplineId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "StartGrammarExplanations: userId {0},disciplineId {1}",
                    userId, disciplineId));
                return BpLibraryMode.Instance.StartGrammarExplanations(userId, disciplineId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// the activities of maps with a link
        /// </summary>
        /// <param name="userId">The current user</param>
        /// <param name="disciplineId">The current discipline</param>
        /// <returns>a navigation context to maps</returns>
        public static NavigationContextLibrary StartMaps(SelvivikId userId, SelvivikId disciplineId)
        {
            try
            {
                LogUIFactory.Current.Debug(string.Format(CultureInfo.InvariantCulture, "StartMaps: userId {0},disciplineId {1}",
                    userId, disciplineId));
                return BpLibraryMode.Instance.StartMaps(userId, disciplineId);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException ex)
            {
                Page currentPage = HttpContext.Current.Handler as Page;
                string errorMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_CELL_DATA");
                MessageUtility.Error(currentPage, errorMessage);
                throw new PresentationException(errorMessage, ex);
            }
        }

        /// <summary>
        /// Checks if the last guided activity on the level was completed.
        /// </summary>
        /// <param name="context">The context of the last guided activity completed.</param>
        /// <returns>True if the level is complete.</returns>
        public static bool HasReachedEndOfLevel(SelvivikId userId, NavigationContextGuided context)
        {
            // The end-of-level checks and the level or sequence moves below have no try/catch, so
            // their business exceptions reach the caller without any page message.
            return BpGuidedMode.Instance.HasReachedEndOfLevel(userId, context);
        }

        /// <summary>
        /// Checks if the last guided activity on the last level was completed.
        /// </summary>
        /// <param name="context">The context of the last guided activity completed.</param>
        /// <returns>True if the last level is complete.</returns>
        public static bool HasReachedEndOfLastLevel(SelvivikId userId, NavigationContextGuided context)
        {
            // This checks completion of the last level only; it can be true only when
            // HasReachedEndOfLevel would also describe the context as finished.
            return BpGuidedMode.Instance.HasReachedEndOfLastLevel(userId, context);
        }

        /// <summary>
        /// Takes the user to the next level, enabling it if needed.
        /// </summary>
        /// <param name="context">The context of the last guided activity completed.</param>
        /// <returns>The first guided session of the next level.</returns>
        public static NavigationContextGuided GoToNextLevel(SelvivikId userId, NavigationContextGuided context)
        {
            // As its summary says, the next level may be enabled as part of the move, so calling
            // this changes state and is not a pure query.
            return BpGuidedMode.Instance.GoToNextLevel(userId, context);
        }

        /// <summary>
        /// Takes the user to the next sequence, enabling it if needed.
        /// </summary>
        /// <param name="context">The context of the last guided activity completed.</param>
        /// <returns>The first guided session of the next sequence.</returns>
        public static NavigationContextGuided GoToNextSequence(SelvivikId userId, NavigationContextGuided context)
        {
            // The next sequence may likewise be enabled by this call, and the result is its first
            // guided session.
            return BpGuidedMode.Instance.GoToNextSequence(userId, context);
        }

        #endregion
    }
}
