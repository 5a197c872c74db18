/*
 * Declares a free-mode glossary activity control that adds no members, so it builds its children
 * and renders its markup exactly as GlossaryActivityControl does.
 */
using Selvivik.TellMeMore.DataAccess;
using Selvivik.TellMeMore.WebControls;
using System.Web.Profile;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Bus;
using Selvivik.TellMeMore.Common.Settings;
using Selvivik.Web.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Stt;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMorePE.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class FreeModeGlossaryActivityControl : global::Selvivik.TellMeMore.Web.Learning.GlossaryActivityControl
    {
    }
}
