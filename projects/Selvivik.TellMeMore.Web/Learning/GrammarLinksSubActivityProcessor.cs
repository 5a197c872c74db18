/*
 * Handles server callbacks for the grammar-link sub-activity. OnProcessCallback checks the event
 * name and sets Response.Result. The translation event returns HTML made by rendering a
 * GrammarLinksExplanationClass through HtmlTemplateUtility.Render, and every other event returns
 * an empty string. Heartbeat hands the grammar-link business process, activity and sub-activity
 * types to the generic base update.
 */
#region Using Directives

using System;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using System.Web.UI;

#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// This class manages the $Subactivtypage's server requests.
    /// </summary>
    [Serializable()]
    public class GrammarLinksSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region constant

        /// <summary>
        /// The control exposes this value to the client as grammarPointTranslationEevntName, so
        /// changing it changes the name both sides use.
        /// </summary>
        public const string GRAMMARPOINT_TRANSLATION_EVENT_NAME = "GrammarpointTranslationEvent";
        public const string KeyTrackingId = "KeyTrackingId";
        public const string KeySubActivityId = "KeySubActivityId";

        private const string JsonGrammarPointListPropertyName = "GrammarPointList";
        /// <summary>
        /// This is the JSON key under which GetGrammarPointPart returns its HTML.
        /// </summary>
        private const string JsonGrammarPointPartPropertyName = "GrammarPointPart";

        #endregion

        #region 有用代码 Private Methods

        /// <summary>
        /// GetGrammarPointTranslation
        /// </summary>
        /// <param name="environment"></param>
		/// <param name="eventArguments"></param>
        /// <returns></returns>
        private string GetGrammarPointTranslation(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
			string result = string.Empty;
			// Render turns the explanation control into an HTML string, and that string becomes
			// the callback result for the translation event.
			result = global::Selvivik.Web.HtmlTemplateUtility.Render(new GrammarLinksExplanationClass()
			{
				Id = "dddddddv",
				PointTitle = "point titleddddddddd",
				ActivityData = null,
				SubActivityData = null,
				SubPointsButton = "button",
				SubPointsInformation = "information",
				SubPointsTab = "dddd"
			});

			return result;
        }

        /// <summary>
        /// GetGrammarPointPart
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        /// <returns></returns>
        private JsonInstanceDictionary GetGrammarPointPart(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Wraps the HTML string in a JSON dictionary under the "GrammarPointPart" property.
            string grammarPointPartHTML = GetGrammarPointPartHTML(environment, eventArguments);
            JsonInstanceDictionary returnValue = new JsonInstanceDictionary();
            returnValue.AddProperty(GrammarLinksSubActivityProcessor.JsonGrammarPointPartPropertyName, grammarPointPartHTML);
            return returnValue;
        }

        /// <summary>
        /// GetGrammarPointPartHTML
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        /// <returns></returns>
        private string GetGrammarPointPartHTML(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            return string.Empty;
        }
        #endregion

        #region 有用代码 Public Methods

        /// <summary>
        /// CorrectUserAnswer
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <summary>
        /// GetSolution
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        #endregion

		#region Auxiliary Methods

		/// <summary>
		/// This method is called after a callback and it takes care of updating the procedure data in the server.
		/// </summary>
		public override void Heartbeat()
		{
			// The type arguments tell the base Heartbeat which grammar-link process, activity and
			// sub-activity types to update.
			base.Heartbeat<BpGrammarLink, ActivityGrammarLink, SubActivityGrammarLink>();
		}

		#endregion

		#region CallbackManager Methods

		public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
		{
			string result = string.Empty;
			// string.Equals compares ordinally and is case-sensitive, so the client must send
			// exactly "GrammarpointTranslationEvent". A null eventName throws here.
			if (eventName.Equals(GrammarLinksSubActivityProcessor.GRAMMARPOINT_TRANSLATION_EVENT_NAME))
			{
				result = GetGrammarPointTranslation(environment, eventArguments);
			}

			// Result is set on every path, so an event name that does not match gets an empty
			// string back rather than no result.
			this.Response.Result = result;
		}

		#endregion
    }
}
