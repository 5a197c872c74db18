/*
 * Declares a script control that adds nothing to AjaxScriptControlBase beyond an empty
 * constructor.
 */
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    public class AvatarControl : AjaxScriptControlBase
    {
        public AvatarControl()
        {
        }

    }
}
