/*
 * A UserControl with no members of its own; it only ties the mystery-phrase keyboard client script
 * resource to the control type.
 */
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using System.Web.UI.HtmlControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.MysteryPhrase",
      "Selvivik.TellMeMore.WebControls.Learning.MysteryPhrase.Script.MysteryPhraseKeyboard.js")]
        
    public class MysteryPhraseControl :  UserControl 
    {
    }
}
