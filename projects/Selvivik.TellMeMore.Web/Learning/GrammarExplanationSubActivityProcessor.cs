/*
 * Answers client callbacks for a grammar explanation sub activity by returning JSON objects of
 * rendered HTML. OnProcessCallback picks one of four builders by event name. Three of them build a
 * list of grammar point titles and differ only in where the titles come from: a filtered business
 * query, content references in state data, or free mode points in state data. Each builder also
 * renders the detail part of the first point. All HTML is rendered twice, once for the interface
 * language and once for the course language. Rendering a part selects a business process from the
 * navigation context, records a consultation, sets the sub activity result and sets
 * ItemTranslationEnable, which the list builders put into the JSON afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Linq.Common;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;

using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web.Configuration;
using System.Web;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Represents the sub activity processor of sub activity command
    /// </summary>
    [Serializable]
    public class GrammarExplanationSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Event names are compared with the ordinal, case-sensitive string.Equals in
        /// OnProcessCallback. This one selects GetGrammarPointList.
        /// </summary>
        public const string GRAMMARPOINT_LIST_EVENT_NAME = "GrammarpointListEvent";

        /// <summary>
        /// Selects GetGrammarPointPart, which renders only the detail part of one grammar point.
        /// </summary>
        public const string GRAMMARPART_EVENT_NAME = "GrammarPartEvent";

        /// <summary>
        /// Selects KeyGetGrammarPointList, which builds titles from the content references held in
        /// state data.
        /// </summary>
        public const string KEYGRAMMARPOINT_LIST_EVENT_NAME = "KeyGrammarpointListEvent";

        /// <summary>
        /// Selects FreeModeGetGrammarPointList, which uses the grammar point titles held in state
        /// data under FreeModeGrammarPoints.
        /// </summary>
        public const string KEYFREEMODEGRAMMARPOINT_LIST_EVENT_NAME = "FreeModeGrammarpointListEvent";

        /// <summary>
        /// Key string in session to store the SubActivityId
        /// </summary>
        public const string KeySubActivityId = "KeySubActivityId";

        /// <summary>
        /// The string key to store current language in session
        /// </summary>
        public const string KeyCurrentLanguage = "KeyCurrentLanguage";

        /// <summary>
        /// the id string to store references during consultation
        /// </summary>
        public const string KeyContentReferencesId = "KeyContentReferencesId";

        /// <summary>
        /// ID to store free mode grammar points
        /// </summary>
        public const string FreeModeGrammarPoints = "FreeModeGrammarPoints";

        #region The json object name string defination

        /// <summary>
        /// These are the property names of the JSON object sent to the client. Names ending in T
        /// carry the course-language rendering, and the others carry the interface-language
        /// rendering.
        /// </summary>
        const string JsonGrammarPointListPropertyName = "GrammarPointList";

        const string JsonGrammarPointPartPropertyName = "GrammarPointPart";

        const string JsonGrammarPointListTPropertyName = "GrammarPointListT";

        const string JsonGrammarPointPartTPropertyName = "GrammarPointPartT";

        /// <summary>
        /// Holds the localized count text, not a bare number.
        /// </summary>
        const string JsonGrammarPointPNumberPropertyName = "GrammarPointNumber";

        /// <summary>
        /// Holds the id of the first listed point, or an empty string when the list is empty.
        /// </summary>
        const string JsonGrammarPointTitleIdPropertyName = "GrammarPointTitleId";

        /// <summary>
        /// Holds the boolean from ItemTranslationEnable, as set by the last part rendering.
        /// </summary>
        const string JsonTranslationEnablePropertyName = "TranslationEnable";

        #endregion

        #region Class const for grammar list item
        /// <summary>
        /// For currently selected item
        /// </summary>
        const string GrammarPointSelectedClass = "current";

        /// <summary>
        /// For even item
        /// </summary>
        const string GrammarPointEvenClass = "evenItem";

        /// <summary>
        /// For old item
        /// </summary>
        const string GrammarPointoddClass = "oddItem";

        /// <summary>
        /// arrow flag
        /// </summary>
        const string ArrowFlag = "> ";

        #endregion


        /// <summary>
        /// Translation Language key in session
        /// </summary>
        private string Translanguage
        {
            get;
            set;
        }

        /// <summary>
        /// Written by GetGrammarPointPartHTML from the loaded sub activity data and read by the
        /// list builders. When a list is empty, no part is rendered, so the flag keeps the value it
        /// already had.
        /// </summary>
        private bool ItemTranslationEnable
        {
            get;
            set;
        }

        /// <summary>
        /// GrammarPoint list event proccess
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        /// <returns>Json object</returns>
        private JsonInstanceDictionary GetGrammarPointList(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            SelvivikId activityId = new SelvivikId(environment.TrackingId);

            // The event arguments need at least three entries: level, section and instruction text
            // id. Non-numeric text throws a FormatException, and a null entry converts to 0.
            LibraryLevel libraryLevel = (LibraryLevel)Convert.ToInt16(eventArguments[0], CultureInfo.CurrentUICulture);

            GrammarSection grammarSection = (GrammarSection)Convert.ToInt16(eventArguments[1], CultureInfo.CurrentUICulture);

            string grammarInstructionTextId = eventArguments[2];
            SelvivikId grammarInstructionTextSelvivikId = new SelvivikId(grammarInstructionTextId);

            // Returns the titles matching the level, section and instruction text for this
            // activity, in the translation language.
            Collection<GrammarPointTitle> filteredGrammar = BpGrammarExplanation.Instance.GetGrammarPointsFiltered(activityId, libraryLevel, grammarSection, grammarInstructionTextSelvivikId, environment.TranslationLanguage);

            int pointCount = filteredGrammar.Count;

            // The point count is passed as the format argument of the localized resource string,
            // for example 3 for three matching titles.
            string pointNumberString = string.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_SELECTION_RESULT_NUMBER"), pointCount);

            string grammarParteEn = string.Empty;
            string grammarParteCn = string.Empty;

            // A one-element array stands in for the event arguments that GetGrammarPointPartHTML
            // expects, with the id at index 0. Without a second entry, the selected index defaults
            // to 0.
            string[] firstGrammarPoint = new string[1];
            firstGrammarPoint[0] = string.Empty;

            // With an empty list, both parts stay empty, the title id stays empty and no
            // consultation is recorded.
            if (filteredGrammar.Count > 0)
            {
                firstGrammarPoint[0] = filteredGrammar[0].Id.Value;

                // GetGrammarPointPartHTML is called once per language. Each call loads the data,
                // records a consultation and sets the sub activity result, so one request does
                // each of these twice.
                grammarParteEn = GetGrammarPointPartHTML(environment, firstGrammarPoint, LanguageType.InterfaceLanguage);
                grammarParteCn = GetGrammarPointPartHTML(environment, firstGrammarPoint, LanguageType.CourseLanguage);
            }

            string grammarListEn = GetGrammarPointTitleHtml(filteredGrammar, LanguageType.InterfaceLanguage);
            string grammarListCn = GetGrammarPointTitleHtml(filteredGrammar, LanguageType.CourseLanguage);

            JsonInstanceDictionary dicInstance = new JsonInstanceDictionary();

            dicInstance.AddProperty(JsonGrammarPointListPropertyName, grammarListEn);
            dicInstance.AddProperty(JsonGrammarPointPartPropertyName, grammarParteEn);
            dicInstance.AddProperty(JsonGrammarPointListTPropertyName, grammarListCn);
            dicInstance.AddProperty(JsonGrammarPointPartTPropertyName, grammarParteCn);
            dicInstance.AddProperty(JsonGrammarPointPNumberPropertyName, pointNumberString);
            dicInstance.AddProperty(JsonGrammarPointTitleIdPropertyName, firstGrammarPoint[0]);
            // This value was just set by the part renderings above when the list is non-empty.
            dicInstance.AddProperty(JsonTranslationEnablePropertyName, ItemTranslationEnable);

            return dicInstance;
        }

        /// <summary>
        /// Get key grammar point list
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        /// <returns></returns>
        private JsonInstanceDictionary KeyGetGrammarPointList(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            SelvivikId activityId = new SelvivikId(environment.TrackingId);

            Collection<GrammarPointTitle> filteredGrammar = new Collection<GrammarPointTitle>();

            // The references must already be in state data under KeyContentReferencesId. With the
            // null default, the foreach loop throws a NullReferenceException.
            Collection<SelvivikId> references = GetStateData(KeyContentReferencesId, (Collection<SelvivikId>)null);

            foreach (SelvivikId id in references)
            {
                // Makes one business call per reference, so the list keeps reference order and
                // takes only the title from each loaded sub activity.
                SubActivityGrammarExplanation editorialData = BpKeyGrammarExplanations.Instance.GetSubActivityDataById(activityId, id, environment.TranslationLanguage);
                GrammarPointTitle titleItem = new GrammarPointTitle();
                titleItem.Id = id;
                titleItem.PointTitle = editorialData.GrammarPoint.PointTitle;

                filteredGrammar.Add(titleItem);
            }

            int pointCount = filteredGrammar.Count;

            string pointNumberString = string.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_SELECTION_RESULT_NUMBER"), pointCount);

            string grammarParteEn = string.Empty;
            string grammarParteCn = string.Empty;
            string[] firstGrammarPoint = new string[1];
            firstGrammarPoint[0] = string.Empty;

            if (filteredGrammar.Count > 0)
            {
                firstGrammarPoint[0] = filteredGrammar[0].Id.Value;

                grammarParteEn = GetGrammarPointPartHTML(environment, firstGrammarPoint, LanguageType.InterfaceLanguage);
                grammarParteCn = GetGrammarPointPartHTML(environment, firstGrammarPoint, LanguageType.CourseLanguage);
            }

            string grammarListEn = GetGrammarPointTitleHtml(filteredGrammar, LanguageType.InterfaceLanguage);
            string grammarListCn = GetGrammarPointTitleHtml(filteredGrammar, LanguageType.CourseLanguage);

            JsonInstanceDictionary dicInstance = new JsonInstanceDictionary();

            dicInstance.AddProperty(JsonGrammarPointListPropertyName, grammarListEn);
            dicInstance.AddProperty(JsonGrammarPointPartPropertyName, grammarParteEn);
            dicInstance.AddProperty(JsonGrammarPointListTPropertyName, grammarListCn);
            dicInstance.AddProperty(JsonGrammarPointPartTPropertyName, grammarParteCn);
            dicInstance.AddProperty(JsonGrammarPointPNumberPropertyName, pointNumberString);
            dicInstance.AddProperty(JsonGrammarPointTitleIdPropertyName, firstGrammarPoint[0]);
            dicInstance.AddProperty(JsonTranslationEnablePropertyName, ItemTranslationEnable);

            return dicInstance;
        }

        /// <summary>
        /// Get free mode grammar point list
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        /// <returns></returns>
        private JsonInstanceDictionary FreeModeGetGrammarPointList(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            SelvivikId activityId = new SelvivikId(environment.TrackingId);

            // The free mode points must already be in state data. With the null default, reading
            // Count throws a NullReferenceException.
            Collection<GrammarPointTitle> filteredGrammar = GetStateData(FreeModeGrammarPoints, (Collection<GrammarPointTitle>)null);

            int pointCount = filteredGrammar.Count;

            string pointNumberString = string.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_SELECTION_RESULT_NUMBER"), pointCount);

            string grammarParteEn = string.Empty;
            string grammarParteCn = string.Empty;

            string[] firstGrammarPoint = new string[1];
            firstGrammarPoint[0] = string.Empty;

            if (filteredGrammar.Count > 0)
            {
                firstGrammarPoint[0] = filteredGrammar[0].Id.Value;

                grammarParteEn = GetGrammarPointPartHTML(environment, firstGrammarPoint, LanguageType.InterfaceLanguage);
                grammarParteCn = GetGrammarPointPartHTML(environment, firstGrammarPoint, LanguageType.CourseLanguage);
            }

            string grammarListEn = GetGrammarPointTitleHtml(filteredGrammar, LanguageType.InterfaceLanguage);
            string grammarListCn = GetGrammarPointTitleHtml(filteredGrammar, LanguageType.CourseLanguage);

            JsonInstanceDictionary dicInstance = new JsonInstanceDictionary();

            dicInstance.AddProperty(JsonGrammarPointListPropertyName, grammarListEn);
            dicInstance.AddProperty(JsonGrammarPointPartPropertyName, grammarParteEn);
            dicInstance.AddProperty(JsonGrammarPointListTPropertyName, grammarListCn);
            dicInstance.AddProperty(JsonGrammarPointPartTPropertyName, grammarParteCn);
            dicInstance.AddProperty(JsonGrammarPointPNumberPropertyName, pointNumberString);
            dicInstance.AddProperty(JsonGrammarPointTitleIdPropertyName, firstGrammarPoint[0]);
            dicInstance.AddProperty(JsonTranslationEnablePropertyName, ItemTranslationEnable);

            return dicInstance;
        }

        /// <summary>
        /// Get selected grammar part
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventArguments"></param>
        /// <returns>Json object</returns>
        private JsonInstanceDictionary GetGrammarPointPart(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // The arguments pass straight through: index 0 is the grammar point id and an optional
            // index 1 is the selected index.
            string grammarParteEn = GetGrammarPointPartHTML(environment, eventArguments, LanguageType.InterfaceLanguage);
            string grammarParteCn = GetGrammarPointPartHTML(environment, eventArguments, LanguageType.CourseLanguage);



            // Only the two part properties are sent. The list, count and translation flag stay
            // unchanged on the client.
            JsonInstanceDictionary dicInstance = new JsonInstanceDictionary();
            dicInstance.AddProperty(JsonGrammarPointPartPropertyName, grammarParteEn);
            dicInstance.AddProperty(JsonGrammarPointPartTPropertyName, grammarParteCn);

            return dicInstance;
        }

        /// <summary>
        /// Get the grammar point title html list string
        /// </summary>
        /// <param name="pointCollection"></param>
        /// <returns></returns>
        private string GetGrammarPointTitleHtml(Collection<GrammarPointTitle> pointCollection, LanguageType type)
        {
            // Concatenates the rendered HTML of one list item per title, in collection order. An
            // empty collection gives an empty string.
            string rc = string.Empty;

            // Every item carries the sub activity id from state data, or an empty string when none
            // is stored.
            string subActivityId =
                GetStateData<string>(KeySubActivityId, string.Empty);

            for (int i = 0; i < pointCollection.Count; ++i)
            {
                GrammarPointListItem grammarPointItem = new GrammarPointListItem();
                grammarPointItem.SubActivityId = subActivityId;
                grammarPointItem.GrammarPointTitleId = pointCollection[i].Id.Value;

                // An empty title text leaves GrammarPointTitle unset instead of prefixing the
                // arrow to nothing.
                string grammarString = GetSentence(pointCollection[i].PointTitle, type);
                if (!String.IsNullOrEmpty(grammarString))
                {
                    grammarPointItem.GrammarPointTitle = ArrowFlag + grammarString;
                }

                // Set the default class
                switch (i % 2)
                {
                    case 0:
                        grammarPointItem.CurrentClass = GrammarPointEvenClass;
                        break;
                    default:
                        grammarPointItem.CurrentClass = GrammarPointoddClass;
                        break;
                }

                // The first item's even class is replaced by the selected class. For three titles,
                // the classes are current, oddItem and evenItem.
                if (i == 0)
                {
                    grammarPointItem.CurrentClass = GrammarPointSelectedClass;
                }

                grammarPointItem.GrammarPointIndex = i.ToString(CultureInfo.CurrentCulture);

                // Each item is rendered through its HTML template and appended to the result.
                rc += HtmlTemplateUtility.Render(grammarPointItem);
            }

            return rc;
        }

        /// <summary>
        /// Get the grammar point part ll html
        /// </summary>
        /// <param name="eventArguments"></param>
        /// <returns></returns>
        private string GetGrammarPointPartHTML(
            SubActivityEnvironmentArgument environment, string[] eventArguments, LanguageType type)
        {
            string rc = string.Empty;

            SelvivikId activityId = new SelvivikId(environment.TrackingId);

            // Index 0 of the arguments is the grammar point id. It is used both to load the data
            // and to record the consultation.
            string grammarInstructionTextId = eventArguments[0];
            SelvivikId grammarInstructionTextSelvivikId = new SelvivikId(grammarInstructionTextId);
            SubActivityGrammarExplanation subActivityGrammarExplanation = null;

            // The activity type and the navigation mode pick the business process: grammar
            // explanation outside free mode, key grammar explanations, otherwise the free mode
            // process.
            if (PublicPageData.NavigationContext.ActivityType == ActivityType.GrammarExplanation && PublicPageData.NavigationContext.Mode != NavigationMode.Free)
            {
                subActivityGrammarExplanation = BpGrammarExplanation.Instance.GetSubActivityDataById(activityId, grammarInstructionTextSelvivikId, environment.TranslationLanguage);
            }
            else if (PublicPageData.NavigationContext.ActivityType == ActivityType.KeyGrammarExplanations)
            {
                subActivityGrammarExplanation = BpKeyGrammarExplanations.Instance.GetSubActivityDataById(activityId, grammarInstructionTextSelvivikId, environment.TranslationLanguage);
            }
            else
            {   //This should be the free mode one grammar learning
                subActivityGrammarExplanation = BpFreeModeGrammar.Instance.GetSubActivityDataById(activityId, grammarInstructionTextSelvivikId, environment.TranslationLanguage);
            }

            //increments the consultation number of the sub activity
            ConsultSubActivity(environment.TrackingId, grammarInstructionTextId);

            // Stores the translation flag in shared instance state, where later list building
            // reads it.
            ItemTranslationEnable = subActivityGrammarExplanation.TranslationEnabled;

            //Set the result of the selected SubActivity.
            int selectedIndex = 0;
            // An optional second argument gives the selected index, for example "2" gives 2.
            // Without it, the index is 0.
            if (eventArguments.Length > 1)
            {
                selectedIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);
            }
            // Runs on every part rendering, including the automatic rendering of the first point
            // when a list is built.
            base.SetSubActivityResult(selectedIndex, true);

            GrammarPartTemplate grammarParteTemplate = new GrammarPartTemplate();

            grammarParteTemplate.ItemTranslationEnable = ItemTranslationEnable;
            string subActivityId = eventArguments[0];
            grammarParteTemplate.Id = subActivityId;
            // The title text comes from GetSentence, so it depends on the language type passed in.
            grammarParteTemplate.PointTitle = GetSentence(subActivityGrammarExplanation.GrammarPoint.PointTitle, type);
            grammarParteTemplate.CurrentLanguage = type;

            grammarParteTemplate.SubActivityData = subActivityGrammarExplanation;

            grammarParteTemplate.CreateGrammarLinkExplanationHtml();

            // Renders the template after the link explanation HTML has been created from the
            // assigned sub activity data.
            rc = HtmlTemplateUtility.Render(grammarParteTemplate);

            return rc;
        }


        /// <summary>
        /// Increments the consultation number of a sub activity.
        /// </summary>
        private void ConsultSubActivity(string activityId, string subActivityId)
        {
            // Uses the same branch conditions as GetGrammarPointPartHTML, so the consultation goes
            // to the same business process that loaded the data.
            SelvivikId auActivityId = new SelvivikId(activityId);
            SelvivikId auSubActivityId = new SelvivikId(subActivityId);

            if (PublicPageData.NavigationContext.ActivityType == ActivityType.GrammarExplanation && PublicPageData.NavigationContext.Mode != NavigationMode.Free)
            {
                BpGrammarExplanation.Instance.ConsultSubActivity(
                    auActivityId, auSubActivityId);
            }
            else if (PublicPageData.NavigationContext.ActivityType == ActivityType.KeyGrammarExplanations)
            {
                BpKeyGrammarExplanations.Instance.ConsultSubActivity(
                    auActivityId, auSubActivityId);
            }
            else//This is the free mode one
            {
                BpFreeModeGrammar.Instance.ConsultSubActivity(
                    auActivityId, auSubActivityId);
            }
        }

        /// <summary>
        /// Get the sentence with the type from the sentence object
        /// </summary>
        /// <param name="sentence"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private string GetSentence(Sentence sentence, LanguageType type)
        {
            // Any language type other than InterfaceLanguage returns the IPA transcription.
            // InterfaceLanguage returns the translation, falling back to the IPA transcription
            // when the translation is null or empty.
            string rc = string.Empty;

            if (type != LanguageType.InterfaceLanguage)
            {

                rc = sentence.Transcriptions[TranscriptionType.IPA];

            }
            else
            {
                rc = sentence.Translation;

                if (String.IsNullOrEmpty(rc))
                {
                    rc = sentence.Transcriptions[TranscriptionType.IPA];
                }
            }

            return rc;
        }

        /// <summary>
        /// Executes actions whenever a new heart beat occurs.
        /// </summary>
        public override void Heartbeat()
        {
            // Unlike the other selectors, the last branch requires free mode. Key grammar
            // explanations match the second branch in any mode, and other combinations send no
            // heartbeat.
            if (PublicPageData.NavigationContext.ActivityType == ActivityType.GrammarExplanation && PublicPageData.NavigationContext.Mode != NavigationMode.Free)
            {
                base.Heartbeat<
                    BpGrammarExplanation,
                    ActivityGrammarExplanation,
                    SubActivityGrammarExplanation>();
            }
            else if (PublicPageData.NavigationContext.ActivityType == ActivityType.KeyGrammarExplanations)
            {
                base.Heartbeat<
                    BpKeyGrammarExplanations,
                    ActivityKeyGrammarExplanations,
                    SubActivityGrammarExplanation>();
            }
            else if (PublicPageData.NavigationContext.Mode == NavigationMode.Free)
            {
                base.Heartbeat<
                    BpFreeModeGrammar,
                    ActivityGrammarExplanation,
                    SubActivityGrammarExplanation>();
            }
        }

        /// <summary>
        /// Corrects the user answer
        /// </summary>
        /// <param name="environment">Command executing environment.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void CorrectUserAnswer(
          SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            //Do nothing
        }


        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void GetSolution(
          SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            //Do nothing
        }

        /// <summary>
        /// Processes the sub activity callback
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventName"></param>
        /// <param name="eventArguments"></param>
        /// <returns></returns>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment,
        string eventName, string[] eventArguments)
        {
            // Translanguage is assigned here but not read anywhere else in this class. An unknown
            // event name leaves jInstance null, and null is then sent as the result.
            Translanguage = environment.TranslationLanguage;

            //The return object
            JsonInstanceDictionary jInstance = null;
            //The GrammarPointList event
            if (eventName.Equals(GRAMMARPOINT_LIST_EVENT_NAME))
            {
                jInstance = GetGrammarPointList(environment, eventArguments);
            }
            else if (eventName.Equals(GRAMMARPART_EVENT_NAME))
            {
                jInstance = GetGrammarPointPart(environment, eventArguments);
            }
            else
                if (eventName.Equals(KEYGRAMMARPOINT_LIST_EVENT_NAME))
            {
                jInstance = KeyGetGrammarPointList(environment, eventArguments);
            }
            else if (eventName.Equals(KEYFREEMODEGRAMMARPOINT_LIST_EVENT_NAME))
            {
                jInstance = FreeModeGetGrammarPointList(environment, eventArguments);
            }

            //Result to client
            ((CallbackResponse)Response).Result = jInstance;
        }
    }
}
