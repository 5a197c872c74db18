using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selvivik.TellMeMore.Web.Objects.UserControls.Learning;

using Selvivik.DynamicWebResources.Caching;
using System.Web.Script.Serialization;
using Selvivik.DynamicWebResources;
using System.Drawing.Text;
using System.Drawing.Imaging;
using Selvivik.TellMeMore.ValmebexEngine.Bases.BaseSessions;
using Selvivik.TellMeMore.PortableTypes.Structures.Learning.SynthesisAspectTest;
using Selvivik.TellMeMore.PortableTypes.Structures.Learning.DynamicTest;
using Selvivik.DynamicWebResources.HttpHandlers;
using Selvivik.TellMeMore.ValmebexEngine.Bases.BaseStructures.Languages;
using VirtualInstructor.Behaviour;
using Selvivik.TellMeMore.Web.Utilities.ResultsPage.RecommendedScore;
using Selvivik.TellMeMore.SettingsEngine;
using Selvivik.TellMeMore.DataAccessEngine.Bases;
using Selvivik.TellMeMore.Web.Utilities.CertificationTestHelpers;
using Selvivik.TellMeMore.ValmebexEngine;
using Selvivik.TellMeMore.ValmebexCeydEngine.Tests;


namespace Selvivik.TellMeMore.Web.Objects.UserControls.Tests
{
    /// <summary>   Certification test result user control. </summary>
    public partial class CertificationTestResultUserControl : Selvivik.TellMeMore.ValmebexLibrary.ValmebexControl
    {
        #region Properties

        /// <summary>   Gets or sets the synthesis area. </summary>
        /// <value> The synthesis area. </value>
		public CompetenceType SynthesisArea { set; get; }

        /// <summary>   Returns the CSS class for the main area container. </summary>
        /// <value> The TD CSS class. </value>
        /// <seealso cref="M:System.Web.UI.UserControl.DataBind()"/>
        public string TdCssClass
        {
            // This is worked out on each read, so it always follows the current SynthesisArea and
            // needs no stored state.
            get
            {
				return Utils.Utils.GetSynthesisAreaCSS(SynthesisArea);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Left empty on purpose, so the base class performs no data binding at load time. Binding
        /// expressions such as TdCssClass are resolved only when DataBind is called.
        /// </summary>
        protected override void DataBindOnLoad()
        {
        }
        #endregion
    }
}
