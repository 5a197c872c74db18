using System.Security;

using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Writing;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.WebControls.Learning;

using Selvivik.Log;
using Selvivik.Web;
using Selvivik.Web.WebControls;

using AjaxControlToolkit;

namespace Selvivik.TellMeMore.Web.Learning.Writing
{
    /// <summary>
    /// Writing Message Entity for different language, learning and mother
    /// </summary>
    public class WritingMessage
    {
        /// <summary>
        /// new line string in the Xml text
        /// </summary>
        public string Text
        {
            // Holds the message text.
            get;
            set;
        }

        /// <summary>
        /// the number of words
        /// </summary>
        public int WordCount
        {
            // Holds the word count of the message text.
            get;
            set;
        }
    }
}
