using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Ajax.SpeechRecognition;
using Selvivik.TellMeMore.Web.Learning.Common;
using com.dalvalix.pedagogicalactivities;
using Selvivik.TellMeMore.Web.Learning.Security;
using Selvivik.TellMeMore.Web.Constants;
using com.dalvalix.pedagogicalactivities.helpers;
using com.dalvalix.pedagogicalactivities.languageSpecific;
using com.dalvalix.pedagogicalactivities.contentElements;
using Selvivik.TellMeMore.Web.Learning.Training;
using Selvivik.Profiling;
namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Class representing user control: Right Word activity.
    /// Extends RightWordWithoutRecoActivityControlCommon.
    /// </summary>
    public class RightWordWithoutRecoActivityControl : RightWordWithoutRecoActivityControlCommon
    {
    }
}
