namespace Selvivik.TellMeMore.Web.Common
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Web.UI;
    using AjaxControlToolkit;
    using Selvivik.Log;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// Base page callback extender control
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.BasePageBehavior", "Selvivik.TellMeMore.Web.Common.Page.BasePageBehavior.js")]
    [ToolboxData("<{0}:BasePageExtender runat=server></{0}:BasePageExtender>")]
    [TargetControlType(typeof(Control))]
    public class BasePageExtender : AjaxExtenderControlBase
    {
        /// <summary>
        /// Gets the page history point key.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("pageHistoryId")]
        public string PageHistoryPointKey
        {
            get
            {
                var page = this.Page as BasePage;
                if (page != null)
                {
                    // Sent to the client so callbacks can name the same history point the page
                    // data is stored under.
                    return page.HistoryManager.CurrentHistoryPointKey.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the exception page URL.
        /// </summary>
        [ClientPropertyName("exceptionPageUrl")]
        [ExtenderControlProperty]
        public string ExceptionPageUrl
        {
            get
            {
                return this.ResolveUrl(CommonUtility.ExceptionPageUrl);
            }
        }

        /// <summary>
        /// Gets the site theme.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("siteTheme")]
        public string SiteTheme
        {
            get
            {
                return this.Page.Theme;
            }
        }

        /// <summary>
        /// Gets the type of the activity css.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("cssType")]
        public string ActivityCssType
        {
            get
            {
                // Throws when the page is not a BasePage, unlike the other properties that fall
                // back.
                var publicActivityPageData = PublicActivityPageData.Parse((this.Page as BasePage).PublicData);
                string cssClass = null;
                if (publicActivityPageData != null && publicActivityPageData.NavigationContext != null)
                {
                    ActivityType type = publicActivityPageData.NavigationContext.ActivityType;
                    // Indexed by the enum's numeric value, so the table must cover every activity
                    // type; a null entry falls back to the type name.
                    cssClass = BasePage.ActivityCssType[(int)type];
                    if (cssClass == null)
                    {
                        cssClass = type.ToString();
                    }
                }

                return cssClass;
            }
        }

        /// <summary>
        /// The _processor state data
        /// </summary>
        private Dictionary<string, object> _processorStateData = new Dictionary<string, object>();        

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePageExtender"/> class.
        /// </summary>
        public BasePageExtender()
            : base()
        {
            // The processor type is taken from an attribute on the concrete extender class, so
            // subclasses choose their processor declaratively.
            CallbackProcessorAttribute attribute = (CallbackProcessorAttribute)Attribute.GetCustomAttribute(this.GetType(), typeof(CallbackProcessorAttribute));
            if (attribute != null)
            {
                this._callbackProcessorTypeName = attribute.ProcessorType;
                this._callbackProcessorAssemblyName = attribute.AssemblyName;
            }
        }

        /// <summary>
        /// Called when [pre render].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            var page = this.Page as BasePage;
            if (page != null)
            {
                // State is stored under the ClientID at render, which is the host id the client
                // sends back, and replaces what a processor saved earlier.
                page.PublicData.SetData(this.ClientID, _processorStateData);
            }
        }

        /// <summary>
        /// Sets the state of the processor data.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetProcessorStateData(string key, object value)
        {
            if (_processorStateData.ContainsKey(key))
            {
                _processorStateData[key] = value;
            }
            else
            {
                _processorStateData.Add(key, value);
            }
        }

        /// <summary>
        /// Gets the data value stored in server side by the callback processor.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Object associated by the key.</returns>
        public object GetDataStoredByProcessor(string key)
        {
            var page = this.Page as BasePage;
            if (page == null || string.IsNullOrEmpty(this.ClientID))
            {
                return null;
            }

            // Reads what the last callback processor saved under this control's ClientID.
            var data = page.PublicData.GetData<Dictionary<string, object>>(this.ClientID, null);
            if (data == null || data.Count == 0)
            {
                return null;
            }

            if (data.ContainsKey(key))
            {
                return data[key];
            }
            else
            {
                return null;
            }
        }
    }
}
