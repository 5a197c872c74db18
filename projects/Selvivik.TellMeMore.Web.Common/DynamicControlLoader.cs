/*
 * Hosts one child control that is chosen at runtime from a DynamicControlLoaderParameter held in
 * state. On each load, unless a caller already built it earlier in the request, the child is
 * rebuilt either by loading a user control from a virtual path or by instantiating a type by name
 * from an assembly. ReloadDynamicControl hands the parameter's Tag to the child, adds the child,
 * records it as LoadedControl, and updates the master page breadcrumb when both sides support it.
 * Uninstalling drops the child's saved state from the page's state manager.
 */
using System.Web.UI;
using System.Resources;
using System.Reflection;
using System.Globalization;
using Selvivik.Web;
using Selvivik.Utility;

namespace Selvivik.TellMeMore.Web.Common
{
    public class DynamicControlLoader : UserControl, IDynamicControlLoader
    {
        #region Private consts
        private const string CAN_NOT_FIND_ASSEMBLY_MESSAGE_FORMAT = "Can't find assembly: {0}";
        private const string CAN_NOT_FIND_USER_CONTROL_FORMAT = "Can't find user control by the virtual path : {0}";
        private const string CAN_NOT_FIND_WEB_CONTROL_FORMAT = "Can't find web control by the type name : {0}";
        #endregion

        #region Public Properties
        public DynamicControlLoaderParameter DynamicControlLoaderParameter
        {
            get
            {
                // Kept in state under "DCLP" with a default of null; a null parameter makes
                // CreateControl return null and leaves the loader empty.
                return GetStateValue<DynamicControlLoaderParameter>("DCLP", null);
            }
            set
            {
                SetStateValue<DynamicControlLoaderParameter>("DCLP", value);
            }
        }

        // sometimes, the load control logic will be executed before OnLoad
        // in this case, we will never create the control in onload event
        // so we add this flag to indicate
        public bool ControlLoadedBeforeOnLoad { get; set; }

        private Control _loadedControl ;
        public Control LoadedControl
        {
            get
            {
                return _loadedControl;
            }
        }
        #endregion

        #region Override event
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Dynamically added controls have to be recreated on every request, so the child is
            // rebuilt here from the stored parameter unless ControlLoadedBeforeOnLoad says that
            // already happened.
            if (!ControlLoadedBeforeOnLoad)
            {
                Control newControl = CreateControl();
                ReloadDynamicControl(newControl);
            }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // fix the bug that ajax update failed
            writer.Write("<div id=\"" + ClientID + "\">");
            base.Render(writer);
            writer.Write("</div>");
        }
        #endregion

        #region Public functions
        public Control CreateControl()
        {
            // Clearing happens before the null check, so even a missing parameter removes the
            // previous child.
            Controls.Clear();
            Control newControl;
            DynamicControlLoaderParameter parameter = DynamicControlLoaderParameter;
            if (parameter == null)
            {
                return null;
            }

            if (parameter.IsUserControl)
            {
                newControl = LoadControl(parameter.VirtualPath);
                if (newControl == null)
                {
                    throw new MissingManifestResourceException(string.Format(CultureInfo.CurrentUICulture,CAN_NOT_FIND_USER_CONTROL_FORMAT, parameter.VirtualPath));
                }
            }
            else
            {
                Assembly assembly;
                if (string.IsNullOrEmpty(parameter.AssemblyName))
                {
                    // An empty AssemblyName means the assembly that contains this loader class.
                    assembly = Assembly.GetExecutingAssembly();
                }
                else
                {
                    assembly = UtilityFunction.GetAssembly(parameter.AssemblyName);
                }
                if (assembly == null)
                {
                    throw new MissingManifestResourceException(string.Format(CultureInfo.CurrentUICulture,CAN_NOT_FIND_ASSEMBLY_MESSAGE_FORMAT, parameter.AssemblyName));
                }
                // CreateInstance returns null for an unknown type name, and the as-cast gives null
                // for a type that is not a Control; both cases end in the exception below.
                newControl = assembly.CreateInstance(parameter.ControlTypeName) as Control;
                if (newControl == null)
                {
                    throw new MissingManifestResourceException(string.Format(CultureInfo.CurrentUICulture,CAN_NOT_FIND_WEB_CONTROL_FORMAT, parameter.ControlTypeName));
                }
            }
            return newControl;
        }
                
        /// <summary>
        /// 重新载入控件
        /// </summary>
        public bool ReloadDynamicControl(DynamicControlLoaderParameter parameter)
        {
            // The parameter is stored first because CreateControl reads the property, not the
            // argument.
            DynamicControlLoaderParameter = parameter;
            Control newControl = CreateControl();
            return ReloadDynamicControl(newControl);
        }

        public bool ReloadDynamicControl(Control newControl)
        {
            if (newControl == null)
            {
                return false;
            }

            IObjectParameterOwner objectParameter = newControl as IObjectParameterOwner;
            if (objectParameter != null)
            {
                // Tag is handed over before Controls.Add, so the child already has it when being
                // added makes it catch up on page lifecycle events.
                objectParameter.ObjectParameter = DynamicControlLoaderParameter.Tag;
            }

            Controls.Add(newControl);
            _loadedControl = newControl;

            IDynamicalSiteMapItem dynamicalSiteMapItem = newControl as IDynamicalSiteMapItem;
            IMasterPage masterPage = Page.Master as IMasterPage;
            // The breadcrumb update is skipped when the child does not describe a sitemap item or
            // the master page is not an IMasterPage.
            if (dynamicalSiteMapItem != null && masterPage != null)
            {
                masterPage.SetCurrentBreadcrumbItem(dynamicalSiteMapItem.SiteMapNodeKey, dynamicalSiteMapItem.SiteMapNodeTitle, DynamicControlLoaderParameter, UniqueID);
            }
            return true;
        }

        //移除动态控件
        public void UninstallDynamicControl()
        {
            if (_loadedControl != null)
            {
                UninstallDynamicControl(_loadedControl.UniqueID);
            }
        }

        public void UninstallDynamicControl(string controlUniqueId)
        {
            IStateMaintainable stateMaintainable = Page as IStateMaintainable;
            if (stateMaintainable != null)
            {
                // Only the saved state of that control is dropped; nothing is removed from
                // Controls, and pages without IStateMaintainable are left untouched.
                stateMaintainable.CurrentStateManager.RemoveObjectState(controlUniqueId);
            }
        }
        #endregion
    }
}
