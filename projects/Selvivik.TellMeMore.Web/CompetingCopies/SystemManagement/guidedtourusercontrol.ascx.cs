/*
 * Holds five text settings for the guided tour control, whose labels and panels are declared in
 * the other partial part of the same class. Each setting is a private field behind a plain
 * property that stores and returns the value unchanged.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Selvivik.TellMeMore.Web.CourseCreation;
using Selvivik.TellMeMore.Web.StandardControl;
using Selvivik.TellMeMore.Web.BasePages;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Website.ControlObjects.Common;


namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class GuidedTourUserControl : UserControlBase
    {
        /// <summary>
        /// Starts as an empty string, not null, so a read before any set returns empty text.
        /// </summary>
        private string _guidedTourSource = string.Empty;
        public string GuidedTourSource
        {
            set 
            { 
                _guidedTourSource = value; 
            }

            get
            {
                return _guidedTourSource;
            }

        }
        /// <summary>
        /// Stored as given; this class applies no HTML encoding to the text.
        /// </summary>
        private string _titleHTML = string.Empty;
        public string TitleHTML
        {
            set
            {
                _titleHTML = value;
            }

            get
            {
                return _titleHTML;
            }

        }

        private string _titleCssClass = string.Empty;
        public string TitleCssClass
        {
            set
            {
                _titleCssClass = value;
            }

            get
            {
                return _titleCssClass;
            }

        }
        
        /// <summary>
        /// Width and height stay strings and are not parsed or checked as sizes here.
        /// </summary>
        private string _controlWidth = string.Empty;
        public string ControlWidth
        {
            set
            {
                _controlWidth = value;
            }

            get
            {
                return _controlWidth;
            }

        }
        private string _controlHeight = string.Empty;
        public string ControlHeight
        {
            set
            {
                _controlHeight = value;
            }

            get
            {
                return _controlHeight;
            }

        }
    }
}
