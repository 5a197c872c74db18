namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Globalization;

    using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Web.Common;

    /// <summary>
    /// Class CulturalCardsSubActivityProcessor
    /// </summary>
    [Serializable]
    public class CulturalCardsSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region Constants

        /// <summary>
        /// Stock the current tabPanel index
        /// </summary>
        public const string TAB_SELECTED_EVENT_NAME = "TabSelectedEventName";

        /// <summary>
        /// Db key of the index of the selected tabPanel
        /// </summary>
        public const string KeyTabSelected = "KeyTabSelected";

        #endregion

        #region Methods

        /// <see cref="SubActivityCallbackProcessor.Heartbeat"/>
        public override void Heartbeat()
        {
            // The cultural cards activity drives the multi-card business process; the cultural
            // card activity uses the single-card one. Both keep SubActivityCulturalCards as the sub-activity type.
            if (PublicPageData.NavigationContext.ActivityType == Types.ActivityType.CulturalCards)
            {
                Heartbeat<BpCulturalCards, ActivityCulturalCards, SubActivityCulturalCards>();
            }
            else
            {
                Heartbeat<BpCulturalCard, ActivityCulturalCard, SubActivityCulturalCards>();
            }
        }

        /// <summary>
        /// Saves tabs state in the db state
        /// </summary>
        /// <param name="environment">SubActivityEnvironmentArgument</param>
        /// <param name="eventArguments">Event Arguments</param>
        private void SetTabState(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // The first argument must parse as a 16-bit integer. A missing argument throws an
            // index exception, and non-numeric or out-of-range text throws a format or overflow
            // exception, before anything is stored.
            int tabIndex = Convert.ToInt16(eventArguments[0], CultureInfo.CurrentCulture);
            // The stored index lets the selected tab be restored later from processor state under
            // KeyTabSelected.
            SetProcessorState(KeyTabSelected, tabIndex);
        }

        /// <summary>
        /// No operation for player input
        /// </summary>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <see cref="ISubActivityCallbackProcessor.GetSolution(Web.Common.SubActivityEnvironmentArgument,string[])"/>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <summary>
        /// Handle Callback
        /// </summary>
        /// <param name="environment">Environment</param>
        /// <param name="eventName">Event name</param>
        /// <param name="eventArguments">Event arguments</param>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            // The client always receives an empty result, whether or not the event was recognised.
            string returnedValue = string.Empty;

            // The comparison is ordinal and case-sensitive, so only the exact
            // TAB_SELECTED_EVENT_NAME saves state. Other event names fall through silently.
            if (eventName.Equals(TAB_SELECTED_EVENT_NAME))
            {
                this.SetTabState(environment, eventArguments);
            }

            Response.Result = returnedValue;
        }

        #endregion
    }
}
