namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Web.UI;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.Web.SystemManagement;
    using Selvivik.Types;
    using Selvivik.Web;

    /// <summary>
    /// The user control that containes the contents in default page.
    /// </summary>
    public class DefaultPageControl : DynamicControlLoader
    {
        /// <summary>
        /// The page to select the default language
        /// </summary>
        private const string LEARNING_LANGUAGE_SELECETION_PAGE = "~/TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx";

        /// <summary>
        /// Initializes the hierarchy relationship.
        /// </summary>
        protected override void InitHierarchyRelationship()
        {
            // Fixed short prefix for this control's id within the hierarchy.
            this.Id = ObjectIdPrefix.ControlId;

            // Sets the current control as the child of the master page
            (this.Page as IHierarchyObject).Subordinates.Add(this);
        }

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"></see> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // A learning language must exist before any home view is chosen. The redirect ends the
            // response, so the return is only reached if it does not.
            if (string.IsNullOrEmpty(UserContext.LearningCulture))
            {
                this.Response.Redirect(LEARNING_LANGUAGE_SELECETION_PAGE);
                return;
            }

            // The query string decides the view on the first request only. Postbacks reuse the
            // state restored by the base class.
            if (!this.IsPostBack)
            {
                // Gets query information.
                string pageIndex = this.Request.QueryString["type"];
                string comeFrom = this.Request.QueryString["comeFrom"];
                string emailAddress = this.Request.QueryString["email"];

                StartPersonalHomePageParameter parameter = new StartPersonalHomePageParameter();

                // If not specify page type, sets default.
                if (string.IsNullOrEmpty(pageIndex))
                {
                    // Without a "type" value, the view is picked from the learner's current level,
                    // and the base load then builds it.
                    this.SetDefaultParameter();

                    // Call base method.
                    base.OnLoad(e);
                    return;
                }
                else
                {
                    // With an explicit type, state is synchronised and the control is loaded here
                    // instead of through base.OnLoad.
                    base.SynchronizeObjectState();
                }

                // Hide navigation bar.
                if ("10".Equals(comeFrom))
                {
                    this.HideNavigationBar();
                }

                // Loads specific control on page.
                parameter.PageIndex = pageIndex;
                parameter.EmailAddress = emailAddress;
                parameter.PreviousPage = comeFrom;

                this.LoadControl(parameter);
            }
            else            
            {
                base.OnLoad(e);
            }
        }

        /// <summary>
        /// Loads the control.
        /// </summary>
        /// <param name="parameter">The parameter contains the relative path parameter.</param>
        public void LoadControl(StartPersonalHomePageParameter parameter)
        {
            // The view path comes from the page index, and the parameter object is passed on to
            // the loaded control.
            this.DynamicControlLoaderParameter = DynamicControlLoaderParameter.GetLoadUserControlParameter(
                DefaultPageViewsVirtualPath.GetVirtualPath(parameter.PageIndex),
                parameter);
            Control userControl = this.CreateControl();
            this.ReloadDynamicControl(userControl);
        }

        /// <summary>
        /// Hides the navigation bar.
        /// </summary>
        private void HideNavigationBar()
        {
            (this.Page.Master as DefaultMasterPage).SetNavigationVisible(false);
        }

        /// <summary>
        /// Sets the default parameter.
        /// </summary>
        private void SetDefaultParameter()
        {
            // Defaults are applied only on a first request. On postbacks the previous loader
            // parameter is kept.
            if (this.IsPostBack)
            {
                return;
            }

            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId learningId = new SelvivikId(UserSession.GetSession(SessionType.Learning));

            // Gets the current level id. 
            SelvivikId levelId = TMMEntryCatalogue.GetPupilCurrentLevel(userId, learningId);

            // If current level is empty, show dialogue communication only.
            if (levelId == null || levelId == SelvivikId.Empty)
            {
                // With no current level the home page without level is shown. Neither view
                // receives a parameter.
                this.DynamicControlLoaderParameter =
                        DynamicControlLoaderParameter.GetLoadUserControlParameter(DefaultPageViewsVirtualPath.IdentifiedHomeWithoutLevel, null);
                return;
            }

            // Loads the default content.
            this.DynamicControlLoaderParameter =
                DynamicControlLoaderParameter.GetLoadUserControlParameter(DefaultPageViewsVirtualPath.IdentifiedHomeWithLevel, null);
        }

        #region Implement IHtmlIdBuilder

        /// <summary>
        /// The prefix of the object id.
        /// </summary>
        private struct ObjectIdPrefix
        {
            /// <summary>
            /// The prefix of the uc.
            /// </summary>
            public const string ControlId = "d";
        }
        #endregion
 
        /// <summary>
        /// The state code for this object.
        /// </summary>
        public struct StateCode
        {
            private const string NEST_CLASS_NAME = "DefaultPageControl";

            /// <summary>
            /// State code built from the class name and state name, computed once when the type is
            /// first used.
            /// </summary>
            public static string SequenceCell = Common.UserControl.GetStateCode(NEST_CLASS_NAME, StateName.SequenceCell);
        }

        private struct StateName
        {
            // Controls ID.
            public const string SequenceCell = "SequenceCell";
        }
    }
}
