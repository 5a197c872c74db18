/*
 * A base user control for data cards that links a set of input controls to a business object
 * through reflection. A subclass names the business object and its select, insert, update and
 * delete methods, and fills a field table that maps each field name to a control name and to the
 * view modes where it shows and can be edited. OnInit builds the table's columns and then calls
 * the subclass to add rows. OnLoad then sets up the controls for the current ViewMode. LoadData
 * copies the select method's result into the controls. SaveData reads the controls into the insert
 * or update method's arguments. DeleteData reuses the keys kept in control state.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Web.UI;

using Selvivik.Web;
using Selvivik.Web.WebControls;

using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;

namespace Selvivik.TellMeMore.Web.Common {
    /// <summary>
    /// Base infocard class
    /// </summary>
    public abstract class InfoCard : UserControl, IInfoCard {
        /// <summary>
        /// These messages go into the PresentationException that wraps a BusinessException. The
        /// user sees the localized text sent through MessageUtility.
        /// </summary>
        private const string EXC_MSG_LOADDATA_ERROR = "Failed to load data";
        private const string EXC_MSG_SAVEDATA_ERROR = "Failed to save data";
        private const string EXC_MSG_DELETEDATA_ERROR = "Failed to delete data";


        #region Instance members

        /// <summary>
        /// When several rows share a field name, only the first match is used, because LoadData and
        /// SaveData read rows[0].
        /// </summary>
        private DataTable _fieldDescriptionTable;
        /// <summary>
        /// The method names below are looked up on this object with GetMethod(string), so each must
        /// name exactly one public method. A name with overloads makes GetMethod throw
        /// AmbiguousMatchException.
        /// </summary>
        private object _businessClassInstance;

        private string _insertMethod;
        private string _deleteMethod;
        private string _updateMethod;
        private string _selectMethod;

        #endregion

        #region Instance properties

        protected DataTable FieldDescriptionTable {
            get { return _fieldDescriptionTable; }
        }

        protected object BusinessClassInstance {
            get { return _businessClassInstance; }
            set { _businessClassInstance = value; }
        }

        protected string InsertMethod {
            get { return _insertMethod; }
            set { _insertMethod = value; }
        }

        protected string UpdateMethod {
            get { return _updateMethod; }
            set { _updateMethod = value; }
        }

        protected string DeleteMethod {
            get { return _deleteMethod; }
            set { _deleteMethod = value; }
        }

        protected string SelectMethod {
            get { return _selectMethod; }
            set { _selectMethod = value; }
        }

        /// <summary>
        /// Must be set before OnLoad, because InitInputControls reads it there. SaveData also uses
        /// it to choose between the insert and update methods.
        /// </summary>
        private ViewMode _viewMode;
        public ViewMode ViewMode {
            get { return _viewMode; }
            set { _viewMode = value; }
        }

        /// <summary>
        /// Kept across post backs through control state, so a DeleteData on a later request still
        /// gets the keys given to LoadData earlier.
        /// </summary>
        private object[] _keyValues;
        public object[] KeyValues {
            get { return _keyValues; }
            private set { _keyValues = value; }
        }

        #endregion

        /// <summary>
        /// Called from OnInit after the columns exist. Rows must fill FieldName, ControlName,
        /// VisibleModes and EnabledModes.
        /// </summary>
        protected abstract void InitFieldDescriptionTable();

        private void InitFieldDescTableStructure() {
            _fieldDescriptionTable = new DataTable();
            // InterfaceCulture must be a valid culture name, or the CultureInfo constructor
            // throws.
            _fieldDescriptionTable.Locale = new CultureInfo(UserContext.InterfaceCulture);
            _fieldDescriptionTable.Columns.Add("FieldName", typeof(string));
            _fieldDescriptionTable.Columns.Add("ControlName", typeof(string));
            // Mode strings hold the flags "I", "U" and "B" from GetViewModeFlag. For example, "IU"
            // is visible in Insert and Update but hidden when the mode is neither.
            _fieldDescriptionTable.Columns.Add("VisibleModes", typeof(string));
            _fieldDescriptionTable.Columns.Add("EnabledModes", typeof(string));
        }

        private void InitInputControls() {
            IInputControl inputControl;
            // The flag is checked with a substring test. For example, in Update mode the flag is
            // "U": a row with VisibleModes "IU" stays visible, and one with EnabledModes "I" is
            // disabled.
            string viewModeFlag = GetViewModeFlag(ViewMode);
            foreach (DataRow row in FieldDescriptionTable.Rows) {
                // Every ControlName must match a control implementing IInputControl. A missing
                // control causes a NullReferenceException here, and a wrong type causes an
                // InvalidCastException.
                inputControl = (IInputControl)FindControl(row["ControlName"].ToString());
                inputControl.ViewMode = ViewMode;

                // Controls are only hidden or disabled here. When the flag is present, the control
                // keeps its own Hidden and Enabled settings.
                if (!row["VisibleModes"].ToString().Contains(viewModeFlag)) {
                    inputControl.Hidden = true;
                }
                if (!row["EnabledModes"].ToString().Contains(viewModeFlag)) {
                    inputControl.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Every mode other than Insert and Update maps to "B".
        /// </summary>
        private string GetViewModeFlag(ViewMode viewMode) {
            if (viewMode == ViewMode.Insert) {
                return "I";
            }
            if (viewMode == ViewMode.Update) {
                return "U";
            }
            return "B";
        }

        public virtual void LoadData(object[] keyValues) {
            MethodInfo selectMethod = BusinessClassInstance.GetType().GetMethod(SelectMethod);
            object objInfocard;
            try {
                // keyValues must match the select method's parameters in count and order.
                // Exceptions thrown inside the method arrive wrapped in TargetInvocationException,
                // so the catch below unwraps a BusinessException from it.
                objInfocard = selectMethod.Invoke(BusinessClassInstance, keyValues);
            } catch (TargetInvocationException invocationException) {
                BusinessException exception = invocationException.InnerException as BusinessException;
                if (exception == null) {
                    throw;
                }
                MessageUtility.Error(this, LocalizationUtility.GetResourceString("TMP_MSG_FAILED_GET_INFOCARD_DATA"));
                throw new PresentationException(EXC_MSG_LOADDATA_ERROR, exception);
            }
            // The select method must return a non-null object. Each of its public properties that
            // has a matching field row is copied into that row's control, and the rest are
            // skipped.
            PropertyInfo[] properties = objInfocard.GetType().GetProperties();

            DataRow[] rows;
            IInputControl inputControl;
            for (int i = 0; i < properties.Length; i++) {
                // The name is inserted into a DataTable filter expression, so a quote in a name
                // would break the filter.
                rows = FieldDescriptionTable.Select("FieldName='" + properties[i].Name + "'");
                if (rows.Length == 0) {
                    continue;
                }

                inputControl = (IInputControl)FindControl(rows[0]["ControlName"].ToString());

                if (inputControl == null) {
                    throw new PresentationException("Wrong control name: [" + rows[0]["ControlName"].ToString() + "]");
                }

                inputControl.Value = properties[i].GetValue(objInfocard, null);
            }

            // Saved for DeleteData, which reuses the same keys.
            KeyValues = keyValues;
        }

        public virtual void SaveData() {
            // A failed validation returns without saving or raising an error. The default
            // ValidateInputData always returns true, so subclasses override it to add checks.
            if (!ValidateInputData()) {
                return;
            }

            IInputControl inputControl;
            DataRow[] rows;
            MethodInfo saveMethod;

            if (ViewMode == ViewMode.Insert) {
                saveMethod = BusinessClassInstance.GetType().GetMethod(InsertMethod);
            } else if (ViewMode == ViewMode.Update) {
                saveMethod = BusinessClassInstance.GetType().GetMethod(UpdateMethod);
            } else {
                // SaveData works only in Insert or Update mode. Any other mode is refused before
                // any control is read.
                throw new PresentationException("Invalid diplay mode: [" + ViewMode.ToString() + "]");
            }

            // Values are passed by parameter name. Parameters with no matching field row stay
            // null.
            ParameterInfo[] parameters = saveMethod.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++) {
                rows = FieldDescriptionTable.Select("FieldName='" + parameters[i].Name + "'");
                if (rows.Length == 0) {
                    continue;
                }

                inputControl = (IInputControl)FindControl(rows[0]["ControlName"].ToString());

                if (inputControl == null) {
                    throw new PresentationException("Wrong control name: [" + rows[0]["ControlName"].ToString() + "]");
                }

                // Tells the control which type to convert its value to before it is read.
                inputControl.ValueDataType = parameters[i].ParameterType.ToString();
                values[i] = inputControl.Value;
            }

            // A non-business exception is rethrown as the original TargetInvocationException. A
            // BusinessException shows a localized message and is rethrown wrapped in a
            // PresentationException.
            try {
                saveMethod.Invoke(BusinessClassInstance, values);
            } catch (TargetInvocationException invocationException) {
                BusinessException exception = invocationException.InnerException as BusinessException;
                if (exception == null) {
                    throw;
                }
                MessageUtility.Error(this, LocalizationUtility.GetResourceString("TMP_MSG_FAILED_SAVE_INFOCARD_DATA"));
                throw new PresentationException(EXC_MSG_SAVEDATA_ERROR, exception);
            }
        }

        public virtual void DeleteData() {
            try {
                // The same KeyValues must fit the delete method's parameters. If neither LoadData
                // nor control state has set them, null is passed as the argument list.
                MethodInfo deleteMethod = BusinessClassInstance.GetType().GetMethod(DeleteMethod);
                deleteMethod.Invoke(BusinessClassInstance, KeyValues);
            } catch (TargetInvocationException invocationException) {
                BusinessException exception = invocationException.InnerException as BusinessException;
                if (exception == null) {
                    throw;
                }
                MessageUtility.Error(this, LocalizationUtility.GetResourceString("TMP_MSG_FAILED_DELETE_INFOCARD_DATA"));
                throw new PresentationException(EXC_MSG_DELETEDATA_ERROR, exception);
            }
        }

        protected virtual bool ValidateInputData() {
            return true;
        }

        #region Overridable methods
        protected override void OnInit(EventArgs e) {
            base.OnInit(e);

            // Registers control state for this card. Control state is kept even when view state is
            // disabled.
            Page.RegisterRequiresControlState(this);

            InitFieldDescTableStructure();
            InitFieldDescriptionTable();
        }

        /// <summary>
        /// On post back, ASP.NET restores the saved array through LoadControlState before OnLoad
        /// runs.
        /// </summary>
        protected override object SaveControlState() {
            return KeyValues;
        }

        protected override void LoadControlState(object savedState) {
            KeyValues = (object[])savedState;
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            // Runs at Load, after OnInit has filled FieldDescriptionTable, so every row's control
            // can be configured for the current ViewMode.
            InitInputControls();
        }

        #endregion
    }
}
