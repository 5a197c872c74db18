using System;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.DataAccess.Core;
using System.Globalization;
using Selvivik.Log;
using Selvivik.Web;
using System.Web.UI;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class GuidedTourUserControl : System.Web.UI.UserControl
    {
        #region properties
        /// <summary>
        /// Guided tour source
        /// </summary>
        public string GuidedTourSource
        {
            get;
            set;
        }

        /// <summary>
        /// Control Width
        /// </summary>
        public String ControlWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Control height
        /// </summary>
        public String ControlHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Css class
        /// </summary>
        public String CssClass
        {
            get;
            set;
        }

        /// <summary>
        /// Title css class
        /// </summary>
        public String TitleCssClass
        {
            get;
            set;
        }

        /// <summary>
        /// Is toggle image visible
        /// </summary>
        public bool IsToggleImageVisible
        {
            get;
            set;
        }

        /// <summary>
        /// if display is set to false the control will be collapsed and the page should redirect to the page that contains the control
        /// </summary>
        public bool Display
        {
            get
            {
                return _display;
            }
            set
            {
                _display = value;
            }
        }
        #endregion

        #region Methods
        private void LoadGuidedTour()
        {
            // Hidden with CSS rather than Visible, so the panel markup is still rendered.
            // Returning here skips both catalogue lookups.
            if (!Display)
            {
                pnlGuideTour.Style.Add(HtmlTextWriterStyle.Display, "none");
                return;
            }

            // Current culture
            string currentCulture = CultureInfo.CurrentCulture.ToString();
            // Product settings are looked up by the thread culture, but the documentation below
            // uses the user's interface culture. The two can differ.
            ProductSettings productSettings = TMMEntryCatalogue.GetProductSettings(currentCulture);

            pnlGuideTour.CssClass = CssClass;
            lblGuidedModeTitle.Text = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_GUIDED_TOUR);
            lblGuidedTour.Text = string.Format(LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_GUIDED_TOUR_CATCHPHRASE), productSettings.CourseName);

            string uiLanType =  UserContext.InterfaceCulture;

            ProductDocumentation pDocumentation = TMMEntryCatalogue.GetProductDocumentation(uiLanType);

            // Without a guided-tour URL for that culture, the panel is hidden. GuidedTourSource
            // then keeps whatever value it already had.
            if (pDocumentation.Url.ContainsKey(DocumentationType.GuidedTour))
            {
                GuidedTourSource = pDocumentation.Url[DocumentationType.GuidedTour];
            }
            else
            {
                // Hide the visuel bloc guided tour
                pnlGuideTour.Style.Add(HtmlTextWriterStyle.Display, "none");
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// OnLoad call after server control loated
        /// </summary>
        /// <param name="e">Empty Event Args</param>
        protected override void OnLoad(EventArgs e)
        {
            // Called first so Load subscribers run before the tour is built.
            base.OnLoad(e);

            try
            {
                LoadGuidedTour();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
        #endregion

        #region Fields
        // Declare the display field
        private bool _display = true;
        #endregion

    }
}
