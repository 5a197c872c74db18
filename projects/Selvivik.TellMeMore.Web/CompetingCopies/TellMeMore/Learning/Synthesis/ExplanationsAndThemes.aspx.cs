/*
 * Serves the explanations and themes page, which holds one explanations-and-themes user control
 * and, unlike the sibling synthesis pages, runs no load-time code of its own.
 */
using System;
using Selvivik.TellMeMore.FCLib.Reporting.TmmModel;
using Selvivik.TellMeMore.Web.Account;
using Selvivik.TellMeMore.WebApplication;
using Selvivik.TellMeMore.Web.Generic;
using Selvivik.TellMeMore.Common;
using Selvivik.TellMeMore.Common.Logging;
using System.Web.UI;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    /// <summary>
    /// The page for the Explanations and Themes.
    /// </summary>
    public partial class ExplanationsAndThemes : BasePage
    {
        new protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
