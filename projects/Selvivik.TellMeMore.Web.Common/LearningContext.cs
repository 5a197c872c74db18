/*
 * Keeps per-session navigation state (latest topic and breadcrumb) across requests.
 * InitializeLearningContext loads it from PublicPageData, keyed by session id, into
 * HttpContext.Items; code reads and changes it through Instance during the request; and
 * SaveLearningContext writes it back. Both methods do nothing without a current context, a session
 * or a session id.
 */
using System;
using System.Web;
using Selvivik.Log;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Common
{
    [Serializable]
    public class LearningContext
    {
        #region Private Consts
        private const string LEARNING_CONTEXT_KEY = "__LearningContext";
        #endregion

        #region Properties

        public string LatestTopicId { get; set; }
        public string LatestTopicName { get; set; }
        public string LatestDynamicBreadcrumbTitle { get; set; }
        public string LatestDynamicBreadcrumbKey { get; set; }


        public static LearningContext Instance
        {
            get {
                // Null until InitializeLearningContext has run in this request.
                return HttpContext.Current.Items[LEARNING_CONTEXT_KEY] as LearningContext;
            }
        }

        #endregion

        #region Public Method
        public static void InitializeLearningContext()
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.Session == null|| string.IsNullOrEmpty(context.Session.SessionID) )
            {
                return;
            }

            PublicPageData pppd = new PublicPageData(context.Session.SessionID, LEARNING_CONTEXT_KEY);
            // A new, empty context is the default on a session's first request.
            LearningContext learningContext = pppd.GetData<LearningContext>(LEARNING_CONTEXT_KEY, new LearningContext());

            //因为BreadcrumPanel被分成两部分，二者的LearningContext不一致，所以需要更新一下
            if (context.Items.Contains(LEARNING_CONTEXT_KEY))
            {
                // A second call in the same request replaces the item, so unsaved changes on the
                // earlier instance can no longer be reached through Instance.
                context.Items[LEARNING_CONTEXT_KEY] = learningContext;
            }
            else
            {
                context.Items.Add(LEARNING_CONTEXT_KEY, learningContext);
            }

        }

        public static void SaveLearningContext()
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.Session == null|| string.IsNullOrEmpty(context.Session.SessionID) )
            {
                return;
            }

            // This is null if InitializeLearningContext did not run in this request, and that null
            // is what gets written.
            LearningContext learningContext = context.Items[LEARNING_CONTEXT_KEY] as LearningContext;

            PublicPageData pppd = new PublicPageData(context.Session.SessionID, LEARNING_CONTEXT_KEY);
            pppd.SetData(LEARNING_CONTEXT_KEY, learningContext);
        }
        #endregion
    }
}
