/*
 * Adds three string settings to the activity extender, each sent to the client script under its
 * camel-case ClientPropertyName. RequiredScript makes the grammar practice extender's scripts load
 * with this one. The values are plain automatic properties, null until assigned and passed through
 * unchanged, so any format inside them is set by whoever assigns them.
 */
using System;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Common;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Extends the base activity extender with grammar-link values for a Web.Common.UserControl
    /// target. Its client type name sits in the Selvivik.Web.WebControls namespace.
    /// </summary>
    [ToolboxData("<{0}:SentencePracticeActivityExtender runat=server></{0}:SentencePracticeActivityExtender>")]
    [RequiredScript(typeof(GrammarPracticeActivityExtender))]
    [ClientScriptResource("Selvivik.Web.WebControls.SentencePracticeActivityExtender", "Selvivik.TellMeMore.WebControls.Learning.SentencePractice.ActivityExtender.SentencePracticeActivityExtender.js")]
    [System.Web.UI.TargetControlType(typeof(Selvivik.TellMeMore.Web.Common.UserControl))]
    public class SentencePracticeActivityExtender : ActivityExtender
	{
        [ExtenderControlProperty]
        [ClientPropertyName("secondaryLinkAimClientIds")]
        public String SecondaryLinkAimClientIds { get; set; }
        [ExtenderControlProperty]
        [ClientPropertyName("grammarSheetItemText")]
        public String GrammarSheetItemText { get; set; }
        [ExtenderControlProperty]
        [ClientPropertyName("grammarLinkWindowTitle")]
        public String GrammarLinkWindowTitle { get; set; }
	}
}
