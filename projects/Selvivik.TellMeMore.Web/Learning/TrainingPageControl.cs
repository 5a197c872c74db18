/*
 * Hosts the training page's dynamic user control and decides which control to load while no
 * activity is running. A request carrying openerid, linkownerid and linkid starts the linked
 * activity; otherwise a type query parameter starts a sequence or other page. When neither
 * applies, only base.OnLoad runs, with the learning-path parameter set in InitControlProperties.
 * IsActivity is kept in control state, and once an activity control has started, both query checks
 * return false on later loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class TrainingPageControl : DynamicControlLoader, IActivityControlLoader, IDynamicControlLoader
    {
        #region struct

        private struct ObjectIdPrefix
        {
            public const string ControlId = "t";
            public const string ActivityControl = "a";
        }

        private struct StateName
        {
            public const string SequenceCell = "SequenceCell";
        }

        /// <summary>
        /// Computed from this class name and the SequenceCell state name through
        /// Common.UserControl.GetStateCode when the type is initialized, so it is a static field
        /// rather than a constant.
        /// </summary>
        public struct StateCode
        {
            private const string NEST_CLASS_NAME = "TrainingPageControl";

            public static string SequenceCell = Common.UserControl.GetStateCode(NEST_CLASS_NAME, StateName.SequenceCell);
        }

        #endregion

        #region Properties

        public string ActivityTitle { get; set; }
        public string ActivityDescription { get; set; }

        #endregion

        #region private methods

        /// <summary>
        /// Gives the control the fixed Id "t" and registers it as a subordinate of the page; the
        /// page must implement IHierarchyObject, or the cast throws.
        /// </summary>
        protected override void InitHierarchyRelationship()
        {
            Id = ObjectIdPrefix.ControlId;
            ((Selvivik.Web.IHierarchyObject)this.Page).Subordinates.Add(this);
        }

        /// <summary>
        /// Sets the learning path user control as the default and records the same loader parameter
        /// on the page data parsed from the page's public data.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            //Specify control to load for this page
            DynamicControlLoaderParameter = DynamicControlLoaderParameter.GetLoadUserControlParameter("~/Objects/UserControls/Learning/Training/MyTraining/LearningPathUserControl.ascx", null);
            PublicActivityPageData pageData = PublicActivityPageData.Parse(((BasePage)Page).PublicData);
            pageData.LoadLearningPathParameter = this.DynamicControlLoaderParameter;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The && short-circuits: the type parameter is checked only when no link activity was
            // started, and base.OnLoad runs only when neither path started a control.
            if (!LoadLinkActivity() && !LoadPageByParameter())
            {
                base.OnLoad(e);
            }
        }

        //Check url, if it carries the link parameters load the linked activity directly.
        protected bool LoadLinkActivity()
        {
            // A postback keeps the activity already loaded: the link parameters stay in its URL.
            if (this.IsActivity)
            {
                return false;
            }

            string openerId = Request.QueryString["openerid"];
            string linkOwnerId = Request.QueryString["linkownerid"];
            string linkId = Request.QueryString["linkid"];

            // All three link parameters must be present; a missing or empty one falls through to
            // LoadPageByParameter.
            if (string.IsNullOrEmpty(openerId) || string.IsNullOrEmpty(linkId) || string.IsNullOrEmpty(linkOwnerId))
            {
                return false;
            }

            // Page data built from the session id and opener id supplies the navigation context,
            // link, owner tag and tracking id for the linked activity.
            PublicActivityPageData pageData = new PublicActivityPageData(Session.SessionID, openerId);
            StartLinkActivityParameter parameter = new StartLinkActivityParameter();
            parameter.Context = pageData.NavigationContext;
            parameter.Link = pageData.GetLink(linkOwnerId, linkId);
            parameter.Tag = pageData.GetLinkOwnerTag(linkOwnerId);
            parameter.TrackingId = pageData.TrackingId;
            parameter.LinkOwnerId = new SelvivikId(linkOwnerId);
            StartActivity(parameter);

            return true;
        }

        protected bool LoadPageByParameter()
        {
            if (this.IsActivity) {
                return false;
            }

            // Only type is required; sid and lpId may be null and are passed on unchanged.
            string sequenceType = Request.QueryString["type"];
            string sequenceId = Request.QueryString["sid"];
            string learningPathId = Request.QueryString["lpId"];
            if (string.IsNullOrEmpty(sequenceType))
            {
                return false;
            }

            StartTrainningPageParameter parameter = new StartTrainningPageParameter();

            parameter.PageIndex = sequenceType;
            parameter.SequenceId = sequenceId;
            parameter.LearningPathId = learningPathId;
            this.StartActivityByParameter(parameter);
            return true;
        }

        #region IActivityControlLoader Members

        /// <summary>
        /// Stored in control state with false as the default, so a request without saved state
        /// counts as not an activity.
        /// </summary>
        public bool IsActivity
        {
            get { return GetStateValue<bool>("IsActivity", false); }
            set { SetStateValue<bool>("IsActivity", value); }
        }

        #endregion
        #endregion
        #region public methods
        #region IExerciseContainer Members

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] arguments = eventArgument.Split(new char[] { '|' });
        }

        #endregion

        #region IActivityControlLoader Members

        /// <summary>
        /// Takes the control path from the context's activity type, or in link mode from the link's
        /// activity type, which requires a StartLinkActivityParameter. An IActivityControl receives
        /// the parameter and is started before being reloaded, and its title and description are
        /// copied afterwards. Any other control is reloaded with IsActivity cleared.
        /// </summary>
        public void StartActivity(StartActivityParameter parameter)
        {
            if (parameter.Mode != NavigationMode.Link)
                DynamicControlLoaderParameter = DynamicControlLoaderParameter.GetLoadUserControlParameter(ControlVirtualPath.GetActivityVirtualPath(parameter.Context.ActivityType, parameter), parameter);
            else
            {
                StartLinkActivityParameter linkParameter = parameter as StartLinkActivityParameter;
                DynamicControlLoaderParameter = DynamicControlLoaderParameter.GetLoadUserControlParameter(ControlVirtualPath.GetActivityVirtualPath(linkParameter.Link.ActivityType, parameter), parameter);
            }
          
           

            Control control = CreateControl();
            IActivityControl activityControl = control as IActivityControl;
            if (activityControl != null)
            {
                activityControl.StartActivityParameter = parameter;
                activityControl.StartActivity(parameter);
                

                ReloadDynamicControl(control);
                ActivityTitle = activityControl.ActivityTitle;
                ActivityDescription = activityControl.ActivityDescription;
                IsActivity = true;
            }
            else
            {
                IsActivity = false;
                ReloadDynamicControl(control);
            }
        }

        public void StartActivityByParameter(StartTrainningPageParameter parameter)
        {
            // Page index "01" loads with a SequenceObjectParameter built from the sequence and
            // learning path ids and stores that loader parameter on the page data; any other index
            // passes the page parameter unchanged.
            if (parameter.PageIndex == "01")
            {
                SequenceObjectParameter sequenceParameter = new SequenceObjectParameter();
                sequenceParameter.SequenceId = new SelvivikId(parameter.SequenceId);
                sequenceParameter.LearningPathId = new SelvivikId(parameter.LearningPathId);
                DynamicControlLoaderParameter = DynamicControlLoaderParameter.GetLoadUserControlParameter(ControlVirtualPath.GetActivityVirtualPath(parameter.PageIndex), sequenceParameter);
                PublicActivityPageData pageData = PublicActivityPageData.Parse(((BasePage)Page).PublicData);
                pageData.LoadSequencesParameter = DynamicControlLoaderParameter;
            }
            else
            {
                DynamicControlLoaderParameter = DynamicControlLoaderParameter.GetLoadUserControlParameter(ControlVirtualPath.GetActivityVirtualPath(parameter.PageIndex), parameter);
            }

            Control control = CreateControl();
            // Pages started this way never count as activities, so the query string is read again
            // on the next load.
            IsActivity = false;
            ReloadDynamicControl(control);
        }
        #endregion
        #endregion

    };

}
