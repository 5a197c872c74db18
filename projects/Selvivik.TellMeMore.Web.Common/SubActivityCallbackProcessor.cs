/*
 * Base for the server side of sub-activity callbacks. GetEnvironmentArgument first unpacks the
 * client's environment array, loads the per-control state dictionary from the session page data
 * and sets the tracking id. ProcessCallback then decodes the event arguments, dispatches
 * heartbeat, correction, solution or custom events to the derived class, refreshes tracking
 * information on the response and writes the state dictionary back. The correction helpers call a
 * business-process singleton found by reflection and record each sub-activity's result in the
 * shared page data, which SolveResponseAttachment reads to decide completion.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.SessionState;

using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Navigation.Tracking;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessProcesses.Navigation;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.Log;
using Selvivik.Web;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.Utility;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// This class is the sub activity callback processor. All sub activity processor should derive from it.
    /// </summary>
    [Serializable]
    public abstract class SubActivityCallbackProcessor : CallbackProcess
    {
        #region constant
        /// <summary>
        /// Name of the public static property each business-process type must expose;
        /// GetBpActivityInstance reads it by reflection.
        /// </summary>
        private const string PROPERTY_NAME_INSTANCE = "Instance";

        /// <summary>
        /// These event names are also handed to the client by SubActivityControlBase, so changing
        /// one changes both ends.
        /// </summary>
        public const string SubActivityCorrectUserAnswerEventName = "correctUserAnswer";
        public const string SubActivityGetSolutionEventName = "getSolution";
        public const string SubActivityHeartbeatEventName = "heartbeat";
        public const string RecoChangedEventName = "RecoChangedEvent";
        #endregion

        #region private field
        /// <summary>
        /// Set by CorrectAnswer so that GetSolution in the same request does not correct the answer
        /// a second time; each new processor instance starts at false.
        /// </summary>
        private bool _hasCheckedAnswer = false;
        /// <summary>
        /// Stays null until GetEnvironmentArgument runs, so TrackingId and the correction helpers
        /// depend on that call having happened first.
        /// </summary>
        private SelvivikId _trackingId = null;
        private string _translationLanguage = null;

        /// <summary>
        /// Null until InitializeStateData creates it; ProcessCallback and SolveResponseAttachment
        /// both read it.
        /// </summary>
        private PublicActivityPageData _publicPageData;
        private SubActivityEnvironmentArgument _environmentArgs;
        #endregion

        #region abstract method
        public abstract void Heartbeat();
        public abstract void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments);
        public abstract void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments);
        #endregion

        #region property
        /// <summary>
        /// Tracking Id passed through hidden field 
        /// </summary>
        public SelvivikId TrackingId
        {
            get { return _trackingId; }
        }

        /// <summary>
        /// Translation Language of the current user
        /// </summary>
        public string TranslationLanguage
        {
            get { return _translationLanguage; }
        }

        /// <summary>
        /// Shortcut for base response
        /// </summary>
        public new ActivityCallbackResponse Response
        {
            // Cast with as, so this returns null if base.Response is replaced with another type;
            // the constructor installs an ActivityCallbackResponse.
            get { return base.Response as ActivityCallbackResponse; }
        }

        public PublicActivityPageData PublicPageData
        {
            get { return _publicPageData; }
        }

        public SubActivityEnvironmentArgument EnvironmentArgs
        {
            get { return _environmentArgs; }
        }
        #endregion

        #region constructor
        protected SubActivityCallbackProcessor()
        {
            // Installs the concrete response type that the Response property casts to; derived
            // constructors run after this one, so they can already use Response.
            base.Response = new ActivityCallbackResponse();
        }
        #endregion

        #region protected method
        
        /// <summary>
        /// This method calculate the help on word button status (enable or disable)
        /// </summary>
        protected void SetToolBarProperties()
        {
            // The dictionary must hold the Conjugation, GrammarLinks, Pronunciation and Audio
            // keys, or the indexer throws KeyNotFoundException. Each tag is true when its count is
            // above zero; for example, an Audio count of 0 sets enablePlaySound to false.
            Dictionary<string, int> matchingWords = LearningUtility.GetHelpOnWordInfoOnPage();
            Response.Tags["enableConjugation"] = matchingWords["Conjugation"] > 0;
            Response.Tags["enableGrammar"] = matchingWords["GrammarLinks"] > 0;
            Response.Tags["enablePronunciation"] = matchingWords["Pronunciation"] > 0;
            Response.Tags["enablePlaySound"] = matchingWords["Audio"] > 0;
        }

        protected TBpActivityExercise GetBpActivityInstance<TBpActivityExercise, TActivity, TSubActivity>()
            where TBpActivityExercise : BpActivity<TActivity, TSubActivity>
            where TActivity : Activity
            where TSubActivity : SubActivity
        {
            // GetProperty finds the public Instance property, and GetValue with a null target
            // reads it as a static. TBpActivityExercise must therefore declare a public static
            // Instance; without it pInfo is null and the next call throws.
            PropertyInfo pInfo = typeof(TBpActivityExercise).GetProperty(PROPERTY_NAME_INSTANCE);

            return (TBpActivityExercise)pInfo.GetValue(null, null);
        }

        /// <summary>
        /// Keeps the tracking of the running activity alive (the heartbeat event of a sub activity).
        /// </summary>
        protected void Heartbeat<TBpActivity, TActivity, TSubActivity>()
            where TBpActivity : BpActivity<TActivity, TSubActivity>
            where TActivity : Activity
            where TSubActivity : SubActivity
        {
            // Uses the tracking id set by GetEnvironmentArgument.
            GetBpActivityInstance<TBpActivity, TActivity, TSubActivity>().Heartbeat(TrackingId);
        }

        /// <summary>
        /// Method to decide whether the cookie or tracking info need to be attached to response
        /// </summary>
        protected void SolveResponseAttachment()
        {
            // Tracking is refreshed only for non-heartbeat events that have a real tracking id and
            // a navigation context; otherwise only the page data is attached at the end.
            if (RequestEventName != SubActivityHeartbeatEventName 
                && _publicPageData.TrackingId != null 
                && _publicPageData.TrackingId != SelvivikId.Empty
                && _publicPageData.NavigationContext != null)
            {
                // Making the web server query the DataBase is quite acceptable on navigating context, but is very bad to do 
                // in free navigation as we check the result of the activity each time the user moves on the buttons.

                if (_publicPageData.NavigationContext.Mode == NavigationMode.CuratedGuided ||
                    _publicPageData.NavigationContext.Mode == NavigationMode.Guided)
                {
                        //Refresh the Tracking Info
                    TrackingActivityView ti = ActivityCatalogue.GetTrackingInfo(_publicPageData.TrackingId, UserContext.InterfaceCulture);
                    this.Response.Tracking.CorrectionPercentText = ti.PercentCorrect.Text;

                    Dictionary<int, bool> results = PublicPageData.GetSubActivityResults();

                    // Completion is declared only when a result is stored for every sub-activity.
                    // Example: SubActivityCount 3 with results {0: true, 1: false, 2: true} sets
                    // Completed and, for a non-Presentation activity, UserHasIncorrectAnswer; with
                    // only two results stored, neither flag is touched.
                    if (results.Count == PublicPageData.SubActivityCount)
                    {
                        Response.Tracking.Completed = true;
                        
                        bool isCorrect = true;

                        // With no stored results, which can only happen here when SubActivityCount
                        // is zero, the activity counts as not correct.
                        if (results == null || results.Count == 0)
                        {
                            isCorrect = false;
                        }
                        else
                        {
                            foreach (bool result in results.Values)
                            {
                                if (!result)
                                {
                                    isCorrect = false;
                                    break;
                                }
                            }
                        }

                        // Presentation activities never report an incorrect answer, whatever the
                        // stored results are.
                        if (isCorrect || PublicPageData.NavigationContext.ActivityType == ActivityType.Presentation)
                        {
                            Response.Tracking.UserHasIncorrectAnswer = false;
                        }
                        else
                        {
                            Response.Tracking.UserHasIncorrectAnswer = true;
                        }
                    }

                    //We have to refresh this navigation info in the response all times we store it
                    if (_publicPageData.NavigationContext.Mode == NavigationMode.Guided)
                    {
                        // The highlight decision is recomputed from the current user id in
                        // UserContext and the guided context on each qualifying event.
                        NavigationContextGuided context = _publicPageData.NavigationContext as NavigationContextGuided;
                        Response.HighlightNextDifferentTypeActivity = ActivityCatalogue.NeedToHighlightTheGoToNextTypeOfActivityFunctionality(new SelvivikId(UserContext.UserId), context);
                    }

                    
                }

            }

            // Runs on every path, heartbeat included, so the response always carries the current
            // page data, including results set earlier in this request.
            Response.UpdatePublicActivityPageData(PublicPageData); 
        }

        #endregion

        #region public method

        /// <summary>
        /// Used by all the activities which extend BpActivity class
        /// </summary>
        /// <typeparam name="TBpActivityExercise"></typeparam>
        /// <typeparam name="TActivity"></typeparam>
        /// <typeparam name="TSubActivity"></typeparam>
        /// <param name="userAnswer"></param>
        /// <param name="subActivityDataIndex"></param>
        /// <returns></returns>
        public Mistake CorrectAnswer<TBpActivityExercise, TActivity, TSubActivity>(UserAnswer userAnswer, int subActivityDataIndex)
            where TBpActivityExercise : BpActivityExercise<TActivity, TSubActivity>   
            where TActivity : Activity
            where TSubActivity : SubActivity
        {
            // Marked before correcting, so a later GetSolution call in this request reuses this
            // correction instead of repeating it.
            _hasCheckedAnswer = true;

            Mistake mistake = GetBpActivityInstance<TBpActivityExercise, TActivity, TSubActivity>()
                .CorrectSubActivity(TrackingId, subActivityDataIndex, userAnswer, TranslationLanguage);

            // A correct answer is always stored as true. A wrong answer is stored as false only on
            // a getSolution request, and only when the mistake is a real error. On a
            // correctUserAnswer request the earlier result is left as it was, and
            // DifferentButNoError or DifferentButCorrect never mark it false.
            if (mistake.TypeOfMistake == MistakeType.NoMistake)
            {
                PublicPageData.SetSubActivityResult(subActivityDataIndex, true);
            }
            else if (Response.RequestEventName == SubActivityGetSolutionEventName
                && mistake.TypeOfMistake != MistakeType.DifferentButNoError
                && mistake.TypeOfMistake != MistakeType.DifferentButCorrect)
            {
                PublicPageData.SetSubActivityResult(subActivityDataIndex, false);
                Response.Tracking.UserHasIncorrectAnswer = true;
            }

            return mistake;
        }

        /// <summary>
        /// Used by all the activities which extend BpActivity class
        /// </summary>
        /// <typeparam name="TBpActivityExercise"></typeparam>
        /// <typeparam name="TActivity"></typeparam>
        /// <typeparam name="TSubActivity"></typeparam>
        /// <param name="userAnswer"></param>
        /// <param name="subActivityDataIndex"></param>
        /// <returns></returns>
        public CorrectAnswer GetSolution<TBpActivityExercise, TActivity, TSubActivity>(UserAnswer userAnswer, int subActivityDataIndex)
            where TBpActivityExercise : BpActivityExercise<TActivity, TSubActivity>
            where TActivity : Activity
            where TSubActivity : SubActivity
        {
            // Asking for the solution first records the answer's result through CorrectAnswer,
            // unless it was already corrected in this request; the Mistake returned by that call
            // is discarded.
            if (!_hasCheckedAnswer)
            {
                CorrectAnswer<TBpActivityExercise, TActivity, TSubActivity>(userAnswer, subActivityDataIndex);
            }

            return GetBpActivityInstance<TBpActivityExercise, TActivity, TSubActivity>()
                  .GetSolution(TrackingId, subActivityDataIndex, userAnswer, TranslationLanguage);

        }

        /// <summary>
        /// This method updates the stored statuses of each sub-activity.
        /// </summary>
        /// <param name="subActivityDataIndex"></param>
        /// <param name="correct"></param>
        public void SetSubActivityResult(int subActivityDataIndex, bool correct)
        {
            // Writes straight to the shared page data, the same store SolveResponseAttachment
            // reads to decide completion.
            PublicPageData.SetSubActivityResult(subActivityDataIndex, correct);
        }

        /// <summary>
        /// Method to create argument for sub activity
        /// </summary>
        /// <param name="environment"></param>
        /// <returns></returns>
        public override EnvironmentArgument GetEnvironmentArgument(string[] environment)
        {
            // A null or empty array gives no argument. Any non-empty array must hold at least six
            // entries: user id, tracking id, activity id, translation language, URL-encoded page
            // history id and host id, in that order.
            if (environment == null || environment.Length == 0)
            {
                return null;
            }

            _environmentArgs = new SubActivityEnvironmentArgument();
            _environmentArgs.UserId = environment[0];
            _environmentArgs.TrackingId = environment[1];
            _environmentArgs.ActivityId = environment[2];
            _environmentArgs.TranslationLanguage = environment[3];

            string pageHistoryId = HttpUtility.UrlDecode(environment[4]);
            _environmentArgs.HostId = environment[5];

            // Loads the state dictionary saved for this host id into ProcessorStateData, so
            // handlers see values stored by earlier callbacks.
            InitializeStateData(_environmentArgs, pageHistoryId, _environmentArgs.HostId);

            _trackingId = new SelvivikId(_environmentArgs.TrackingId);
            // The processor's TranslationLanguage comes from UserContext.TranslationCulture; the
            // translation language from the array is only kept on the argument object.
            _translationLanguage = UserContext.TranslationCulture;
            
            return _environmentArgs;
        }

        public override void OnError(Exception ex)
        {
            // Only records the exception through CommonUtility.CacheLatestException; nothing here
            // rethrows it.
            CommonUtility.CacheLatestException(ex);
        }

        /// <summary>
        /// Initialize state data
        /// </summary>
        /// <param name="envArg">Environment argument</param>
        /// <param name="pageHistoryId">History page id of the page on which client control of processor sit</param>
        /// <param name="clientId">Client Id of the control</param>
        private void InitializeStateData(SubActivityEnvironmentArgument envArg, string pageHistoryId, string clientId)
        {
            // Any missing piece leaves _publicPageData and ProcessorStateData unset, and
            // ProcessCallback later reads _publicPageData, so callbacks that reach it need all
            // four values.
            if (HttpContext.Current == null || HttpContext.Current.Session == null
                || string.IsNullOrEmpty(HttpContext.Current.Session.SessionID)
                || string.IsNullOrEmpty(pageHistoryId)
                || string.IsNullOrEmpty(clientId))
            {
                return;
            }

            _publicPageData = new PublicActivityPageData(HttpContext.Current.Session.SessionID, pageHistoryId);
           
            if (_publicPageData == null)
            {
                return;
            } 

            // A new empty dictionary is passed as the default, and ProcessCallback writes the
            // dictionary back under the same host id.
            envArg.ProcessorStateData = _publicPageData.GetData<Dictionary<string, object>>(clientId, new Dictionary<string, object>());
        }

        /// <summary>
        /// Set processor state
        /// </summary>
        /// <param name="key">key </param>
        /// <param name="value">value accesible by sub activity</param>
        public void SetProcessorState(string key, object value)
        {
            // Both state helpers go through _environmentArgs, so they work only after
            // GetEnvironmentArgument has built it.
            _environmentArgs.SetProcessorState(key, value);
        }

        /// <summary>
        /// Get state data
        /// </summary>
        /// <param name="key">Specify the key to get corresponding value</param>
        /// <param name="nullValue">return null value if no data store corresponding key</param>
        /// <returns>The stored data</returns>
        public TValue GetStateData<TValue>(string key, TValue nullValue)
        {
            return _environmentArgs.GetStateData(key, nullValue);
        }

        /// <summary>
        /// Invoke specific events.
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="eventName"></param>
        /// <param name="eventArgument"></param>
        public override void ProcessCallback(EnvironmentArgument environment, string eventName, string eventArgument)
        {
            SubActivityEnvironmentArgument args = (SubActivityEnvironmentArgument)environment;
            
            // Each piece separated by a bar is URL-decoded after splitting, so an encoded bar
            // survives: a%7Cb|c becomes the two pieces a|b and c. eventArgument must not be null.
            string[] events = eventArgument.Split(new char[] { '|' });
            for (int i = 0; i < events.Length; i++)
            {
                events[i] = HttpUtility.UrlDecode(events[i]);
            }

            // Heartbeat skips the toolbar update but still goes through tracking, learning-context
            // saving and the state write-back below.
            if (eventName == SubActivityHeartbeatEventName)
            {
                Heartbeat();
            }
            else
            {
                if (eventName == SubActivityCorrectUserAnswerEventName)
                {
                    CorrectUserAnswer(args, events);
                }
                else if (eventName == SubActivityGetSolutionEventName)
                {
                    GetSolution(args, events);
                }
                else
                {
                    OnProcessCallback(args, eventName, events);
                }

                // Only set in for a non-heartbeat event
                SetToolBarProperties();
            }

            // Results set by the handlers above feed SolveResponseAttachment, and the state
            // dictionary is saved last, so values stored during this callback are kept.
            SolveResponseAttachment();
            LearningContext.SaveLearningContext();

            _publicPageData.SetData(args.HostId, args.ProcessorStateData);
        }

        public override void InitializeCulture(HttpContext context)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(UserContext.InterfaceCulture);

            // Sets this thread's UI culture from the user's interface culture before the learning
            // context is initialized.
            LearningContext.InitializeLearningContext();
        }

        /// <summary>
        /// Hook for event names other than the three built-in ones; the arguments arrive already
        /// split and URL-decoded. The default does nothing.
        /// </summary>
        public virtual void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        { 
        }

        #endregion
    }
}
