/*
 * Turns a client method name, an optional scope and a list of server values into a JavaScript
 * expression that calls newDelegate on that method. The constructors only store the inputs; the
 * client id of the owning component, when one is given, is worked out once in the second
 * constructor. ToString does all the formatting each time it is called: it builds a JavaScript
 * array literal from the arguments, then picks one of three expression shapes depending on whether
 * a component id and a scope are set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using AjaxControlToolkit;
using System.Web.UI;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Represents a client js method.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "BASELINE: convert FxCop project to in-source")]
    [Serializable]
    public class ClientEventHandler
    {
        #region Non-Public Filed
        /// <summary>
        /// Null string.
        /// </summary>
        private const string NullString = "null";

        /// <summary>
        /// Bool true string.
        /// </summary>
        private const string TrueString = "true";

        /// <summary>
        /// Boolean false string.
        /// </summary>
        private const string FalseString = "false";

        /// <summary>
        /// The client ajax control id.
        /// </summary>
        private string _ajaxControlClientId;

        /// <summary>
        /// The method name.
        /// </summary>
        private string _methodName;

        /// <summary>
        /// The event scope.
        /// </summary>
        private string _scope;

        /// <summary>
        /// The parameter arguments.
        /// </summary>
        private object[] _arguments;
        #endregion

        #region Constructor
        /// <summary>
        /// Construct method.
        /// </summary>
        /// <param name="methodName">Method name.</param>
        /// <param name="scope">Scope identity.</param>
        /// <param name="arguments">Method parameter arguments.</param>
        public ClientEventHandler(string methodName, string scope, params object[] arguments)
        {
            _methodName = methodName;
            _scope = scope;
            _arguments = arguments;
        }

        /// <summary>
        /// Construct method.
        /// </summary>
        /// <param name="ajaxControl">The ajax control.</param>
        /// <param name="isControlClientId">true : the ajaxControl is client control id;false: ajaxControl type of Control.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="scope">Scope identity.</param>
        /// <param name="arguments">Method parameter arguments.</param>
        public ClientEventHandler(object ajaxControl, bool isControlClientId, string methodName, string scope, params object[] arguments)
            : this(methodName, scope, arguments)
        {
            // With isControlClientId true, the object's string form is used directly as the
            // component id.
            if (isControlClientId)
            {
                _ajaxControlClientId = ajaxControl.ToString();
            }
            else
            {
                // Toolkit extenders are looked up on the client by BehaviorID, so that value is
                // taken instead of the control's ClientID.
                ExtenderControlBase extender = ajaxControl as ExtenderControlBase;

                if (extender != null)
                {
                    _ajaxControlClientId = extender.BehaviorID;
                }
                else
                {
                    _ajaxControlClientId = (ajaxControl as Control).ClientID;
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Describe this class by javascript.
        /// </summary>
        /// <returns>Javascript expression.</returns>
        public override string ToString()
        {
            //Build parameter string
            StringBuilder parameters = new StringBuilder();

            // Output starts as a JavaScript array literal: null, true and false, or numbers are
            // written bare, and anything else becomes a quoted string.
            parameters.Append("[");

            string parameter;
            bool boolValue;
            double doubleValue;

            //Build arguments.
            foreach (object argument in _arguments)
            {
                if (argument == null)
                {
                    parameters.Append(NullString);
                }
                else
                {
                    parameter = argument.ToString();

                    // The test runs on the argument's string form, so the string "True" is emitted
                    // as the literal true, just like a bool.
                    if (bool.TryParse(parameter, out boolValue))
                    {
                        parameters.Append(boolValue ? TrueString : FalseString);
                    }
                    else if (double.TryParse(parameter, NumberStyles.Float, CultureInfo.CurrentCulture, out doubleValue))
                    {
                        // The parse uses the current culture, but the output uses the invariant
                        // culture with "R". So under a culture with a decimal comma, "2,5" is
                        // written as 2.5, and "1e3" is written as 1000.
                        parameters.Append(doubleValue.ToString("R", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        parameters.Append("\"");
                        // Backslashes are doubled before quotes are escaped, so that the
                        // backslashes added for quotes are not doubled again. For example, He said
                        // "hi" becomes "He said \"hi\"".
                        parameters.Append(parameter.Replace("\\", "\\\\").Replace("\"", "\\\""));
                        parameters.Append("\"");
                    }
                }

                parameters.Append(",");
            }

            //Remove last ,
            if (parameters.Length > 0 && parameters[parameters.Length - 1] == ',')
            {
                // Drops the comma written after the last element. With no arguments the result is
                // just [].
                parameters.Remove(parameters.Length - 1, 1);
            }
            
            parameters.Append("]");

            if (string.IsNullOrEmpty(_ajaxControlClientId))
            {
                // Without a component, the method name is a global expression, and a missing scope
                // is passed as null. For example, "show", no scope, args 1 and "a" gives
                // show.newDelegate(null, [1,"a"]).
                return string.Format(CultureInfo.CurrentCulture, "{0}.newDelegate({1}, {2})", _methodName, string.IsNullOrEmpty(_scope) ? NullString : _scope, parameters.ToString());
            }
            else
            {
                if (string.IsNullOrEmpty(_scope))
                {
                    // With a component but no scope, the component found by $find becomes the
                    // scope. For example, id "c1" and method "open" gives
                    // $find("c1").open.newDelegate($find("c1"), [...]).
                    return string.Format(CultureInfo.CurrentCulture, "$find(\"{3}\").{0}.newDelegate($find(\"{3}\"), {2})", _methodName, _scope, parameters.ToString(), _ajaxControlClientId);
                }
                else
                {
                    // The scope text is inserted as is, as a JavaScript expression, not as a
                    // quoted string.
                    return string.Format(CultureInfo.CurrentCulture, "$find(\"{3}\").{0}.newDelegate({1}, {2})", _methodName, _scope, parameters.ToString(), _ajaxControlClientId);
                }       
            }
        }
        #endregion
    }
}
