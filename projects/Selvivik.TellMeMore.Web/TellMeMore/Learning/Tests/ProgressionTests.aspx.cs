/*
 * Page hosting ucProgressionTests; its code only hides the master's language switch bar in OnInit,
 * before the load stage.
 */
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Tests
{
    public class ProgressionTests : BasePage
    {
        protected Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.ProgressionTestsUserControl ucProgressionTests;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // A master that is not an IMasterPage gives null here, and the bar is then left as it
            // is.
            IMasterPage page = Page.Master as IMasterPage;

            if (page != null)
                page.LanguageSwitchBarVisible = false;
        }
    }
}
