/*
 * A serializable holder that pairs a control state, a field and a field state, all integers, with
 * a CSS class name; it only carries data and applies no logic.
 */
using System;


namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// This class is to support set Css Class to the certain status.
    /// </summary>
    [Serializable]
    public class StateCssClass
    {

        #region Private Members

        /// <summary>
        /// All three integers start at 0, and CssClass starts as null until assigned.
        /// </summary>
        private int _controlState;
        private int _field;
        private int _fieldState;
        private string _cssClass;

        #endregion

        #region Public Properties
        public int ControlState
        {
            get { return _controlState; }
            set { _controlState = value; }
        }
        public int Field
        {
            get { return _field; }
            set { _field = value; }
        }

        public int FieldState
        {
            get { return _fieldState; }
            set { _fieldState = value; }
        }

        public string CssClass
        {
            get { return _cssClass; }
            set { _cssClass = value; }
        }

        #endregion
    }
}
