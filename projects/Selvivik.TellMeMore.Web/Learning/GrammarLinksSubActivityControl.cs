/*
 * Renders one grammar-link explanation point in two versions, one in the course language and one
 * in the interface language, and passes the client script what it needs to switch between them.
 * LoadData builds both GrammarLinksExplanationClass controls and puts each in its own panel.
 * InitializeControlProperties then hides one of the two panels. The extender properties send the
 * panel client IDs, the explanation IDs, the language names and the translation event name to the
 * script. The course and inferface fields are null until LoadData runs, so CourseId and
 * InterfaceId can only be read after it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Web.UI.WebControls;

#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// These attributes tie the control to its client script resource and to
	/// GrammarLinksSubActivityProcessor through type and assembly name strings, so renaming either
	/// class means updating these strings too.
	/// </summary>
	[ClientScriptResource(
					"Selvivik.Web.WebControls.GrammarLinksSubActivity",
		"Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarLinks.GrammarLinksSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.GrammarLinksSubActivityProcessor",
    "Selvivik.TellMeMore.WebApplication")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	public class GrammarLinksSubActivityControl : SubActivityControlBase<SubActivityGrammarLink>
	{
		#region 私有全局变量

		/// <summary>
		/// LoadData adds DateTime.Now.Ticks to these prefixes to build the explanation IDs: with
		/// ticks 1234 the course ID is "id11234". The different prefixes keep the two IDs apart
		/// even when both reads return the same tick count.
		/// </summary>
		private const string GrammarLinkExplanationId1 = "id1";
		private const string GrammarLinkExplanationId2 = "id2";
		/// <summary>
		/// Both fields stay null until LoadData runs, and any property that reads their Id throws a
		/// NullReferenceException before then.
		/// </summary>
		private GrammarLinksExplanationClass course;
		private GrammarLinksExplanationClass inferface;

		#endregion

		#region Controls

		/// <summary>
		/// LoadData adds one explanation control to each panel, and InitializeControlProperties
		/// hides one panel with an inline display style.
		/// </summary>
		protected Panel PanelInterface;
		protected Panel PanelCourse;

		#endregion

        #region ExtenderControlProperties

        #region 服务器端属性

        /// <summary>
        /// 子活动类
        /// </summary>
        [ClientPropertyName("grammarLinkExplanation")]
        [ExtenderControlProperty]
        public string GrammarLinkExplanation { get; set; }

        /// <summary>
        /// 当前选中的interFace元素ID
        /// </summary>
        [ClientPropertyName("panelInterfaceId")]
        [ExtenderControlProperty]
        public string PanelInterfaceId
        {
            // Returns the rendered ClientID rather than the server ID, so the client script can
            // find the panel in the page.
            get { return PanelInterface.ClientID; }
        }

        /// <summary>
        /// 当前选中的Course元素ID
        /// </summary>
        [ClientPropertyName("panelCourseId")]
        [ExtenderControlProperty]
        public string PanelCourseId
        {
            get { return PanelCourse.ClientID; }
        }

        [ClientPropertyName("interfaceId")]
        [ExtenderControlProperty]
        public string InterfaceId
        {
            // Returns the interface explanation's ID as LoadData built it, for example "id2"
            // followed by the tick count.
            get { return inferface.Id; }
        }
        
        [ClientPropertyName("courseId")]
        [ExtenderControlProperty]
        public string CourseId
        {
            get { return course.Id; }
        }

        [ClientPropertyName("currentLan")]
        [ExtenderControlProperty]
        public string CurrentLan { get; set; }

        /// <summary>
        /// LoadData sets this to the name of the LanguageType member, so the client receives the
        /// enum name as text and not a number.
        /// </summary>
        [ClientPropertyName("interfaceLan")]
        [ExtenderControlProperty]
        public string InterfaceLan { get; set; }

        [ClientPropertyName("courseLan")]
        [ExtenderControlProperty]
        public string CourseLan { get; set; }

        #endregion

        #region 客户端属性

		/// <summary>
		/// Exposes the processor's constant, so the event name the client uses matches the string
		/// that OnProcessCallback compares against.
		/// </summary>
		[ClientPropertyName("grammarPointTranslationEevntName")]
		[ExtenderControlProperty]
		public string GrammarPointTranslationEevntName { get { return GrammarLinksSubActivityProcessor.GRAMMARPOINT_TRANSLATION_EVENT_NAME; } }
        
        #endregion
	
        #endregion

        #region SelvivikProperties

        /// <summary>
        /// Casts the base activity control. If the sub-activity is hosted by any other activity
        /// control type, this throws InvalidCastException.
        /// </summary>
        private GrammarLinksActivityControl ActivityControl
        {
            get { return (GrammarLinksActivityControl)base.ActivityControl; }
        }

        /// <summary>
        /// IsPrimaryLink
        /// </summary>
        private bool IsPrimaryLink
        {
            get
            {
                // Starts as true. It becomes false only when the start parameter is a
                // StartLinkActivityParameter whose Tag is a Dictionary<String, object> that
                // contains the key "ThisIsFromHelpOnWord". The value stored under that key is
                // never checked, and a null or differently typed parameter or Tag leaves the
                // result true.
                bool primaryLink = true;
                StartLinkActivityParameter startLinkActivityParameter = ActivityControl.StartActivityParameter as StartLinkActivityParameter;
                if (startLinkActivityParameter != null)
                {
                    var dic = startLinkActivityParameter.Tag as System.Collections.Generic.Dictionary<String, object>;
                    if (dic != null)
                    {
                        if (dic.ContainsKey("ThisIsFromHelpOnWord"))
                        {
                            primaryLink = false;
                        }
                    }
                }
                return primaryLink;
            }
        }

        #region 有用代码 public methods

        /// <summary>
        /// LoadData
        /// </summary>
        /// <param name="subActivityData"></param>
        public void LoadData(SubActivityGrammarLink subActivityData)
        {
            //教学活动
            course = new GrammarLinksExplanationClass();
            //界面内嵌语
            inferface = new GrammarLinksExplanationClass();
            // Both explanations get the translation flag together, so either both offer
            // translation or neither does.
            if (ActivityControl.ActivityData.TranslationEnabled == true)
            {
                inferface.HaveTranslate = true;
                course.HaveTranslate = true;
            }

            //教学活动
            course.IsFromPrimaryLink = IsPrimaryLink;
            // DateTime.Now is read separately for each ID, so the course and interface IDs can end
            // in different tick counts.
            course.Id = GrammarLinkExplanationId1 + DateTime.Now.Ticks;
            // The course version takes its title from the HtmlText transcription, while the
            // interface version at the later step uses the title's Translation.
            course.PointTitle = subActivityData.GrammarPoint.PointTitle.Transcriptions[TranscriptionType.HtmlText];
            course.ActivityData = ActivityControl.ActivityData;
            course.SubActivityData = subActivityData;
            course.CurrentLanguage = LanguageType.CourseLanguage;
            // This call comes after every property above is assigned, so the HTML is built with
            // the final title, data and language.
            course.CreateGrammarLinkExplanationHtml();
            PanelCourse.Controls.Add(course);
            // The enum member name is stored so the client script can tell which language this
            // panel holds.
            CourseLan = course.CurrentLanguage.ToString();

            //界面内嵌语
            inferface.IsFromPrimaryLink = IsPrimaryLink;
            inferface.Id = GrammarLinkExplanationId2 + DateTime.Now.Ticks;
            inferface.PointTitle = subActivityData.GrammarPoint.PointTitle.Translation;
            inferface.ActivityData = ActivityControl.ActivityData;
            inferface.SubActivityData = subActivityData;
            inferface.CurrentLanguage = LanguageType.InterfaceLanguage;
            inferface.CreateGrammarLinkExplanationHtml();
            PanelInterface.Controls.Add(inferface);
            InterfaceLan = inferface.CurrentLanguage.ToString();
        }

        /// <summary>
        /// InitializeControlProperties
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Exactly one panel starts visible. With translation enabled the interface-language
            // panel shows; otherwise the course-language panel shows.
            if (ActivityControl.TranslationEnabled)
            {
                this.PanelCourse.Style["display"] = "none";
            }
            else
            {
                this.PanelInterface.Style["display"] = "none";
            }
        }
        #endregion

        /// <summary>
        /// loadControls
        /// </summary>
        public override void LoadControls()
        { 
          
        }

		#endregion
    }
}
