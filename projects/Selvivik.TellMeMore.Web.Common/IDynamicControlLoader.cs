/*
 * Hosts a control built at run time: CreateControl builds it, LoadedControl exposes it,
 * ReloadDynamicControl replaces it by control or parameter, and UninstallDynamicControl removes
 * it, optionally by unique id.
 */
using System.Web.UI;

namespace Selvivik.TellMeMore.Web.Common
{
    public interface IDynamicControlLoader
    {
        DynamicControlLoaderParameter DynamicControlLoaderParameter { get; set; }
        bool ControlLoadedBeforeOnLoad { get; set; }
        Control LoadedControl { get; }
        Control CreateControl();
        bool ReloadDynamicControl(Control newControl);
        bool ReloadDynamicControl(DynamicControlLoaderParameter parameter);
        void UninstallDynamicControl();
        void UninstallDynamicControl(string controlUniqueId);
    }
}
