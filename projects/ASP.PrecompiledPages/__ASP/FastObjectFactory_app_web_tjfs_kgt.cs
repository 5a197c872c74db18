/*
 * Holds static factory methods, each of which creates one sentence-practice user control with a
 * plain constructor call instead of reflection. Each method takes no arguments and returns object,
 * so both fit a single delegate shape. The private constructor prevents instances of the holder
 * class.
 */
namespace __ASP {
    using System.ComponentModel.Design;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Resources;
    using System.Security.Principal;
    using System.Web.SessionState;
    using System.Web.Configuration;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Web.Security.Cryptography;
    using System.Web.Util;
    using System.Web.UI;
    using System.Web.Compilation;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Selvivik.TellMeMore.Web.Learning;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Controls;

    internal class FastObjectFactory_app_web_tjfs_kgt {

        /// <summary>
        /// Only the static methods are meant to be used, so no instance can be created from
        /// outside.
        /// </summary>
        private FastObjectFactory_app_web_tjfs_kgt() {
        }

        /// <summary>
        /// Returns a fresh sub-activity control on every call, so callers never share an instance.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_sentencepractice_sentencepracticesubactivity_ascx() {
            return new global::ASP.objects_usercontrols_learning_training_sentencepractice_sentencepracticesubactivity_ascx();
        }

        /// <summary>
        /// Creates the companion activity control the same way, also as a new instance on each
        /// call.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_sentencepractice_sentencepracticeactivitycontrol_ascx() {
            return new global::ASP.objects_usercontrols_learning_training_sentencepractice_sentencepracticeactivitycontrol_ascx();
        }
    }
}
