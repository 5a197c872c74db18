/*
 * Defines a page theme that styles GridView, DropDownList and TextBox controls carrying specific
 * skin IDs, and links five theme stylesheets. The constructor fills a dictionary that maps each
 * skin key (a control type plus a skin ID) to a ControlSkin wrapping a builder method, and the
 * overridden ControlSkins property hands that dictionary to the PageTheme base. When a matching
 * control is skinned, its builder casts the control to the expected type and sets its properties.
 * The GridView builder also passes the grid's alternating and selected row style objects to two
 * helpers, which set their CSS classes.
 */
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP;

public class Classical : PageTheme
{

    private HybridDictionary __controlSkins;

    private string[] __linkedStyleSheets;

    /// <summary>
    /// Only GridViews whose SkinID is "ListAndCard" match this key; a GridView with any other
    /// SkinID does not get this skin.
    /// </summary>
    private static object __BuildControl__control2_skinKey = PageTheme.CreateSkinKey(typeof(global::System.Web.UI.WebControls.GridView), "ListAndCard");

    private static bool __initialized;

    private static object __BuildControl__control5_skinKey = PageTheme.CreateSkinKey(typeof(global::System.Web.UI.WebControls.DropDownList), "detailViewDropList");

    private static object __BuildControl__control6_skinKey = PageTheme.CreateSkinKey(typeof(global::System.Web.UI.WebControls.TextBox), "detailViewInput");

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Classical()
    {
        // Initial capacity of three matches the three skins registered below.
        this.__controlSkins = new HybridDictionary(3);
        // Paths start with "~", so they are app-relative, resolved against the application root.
        this.__linkedStyleSheets = new string[] {
            "~/App_Themes/Classical/SelvivikControls.css",
            "~/App_Themes/Classical/Base.css",
            "~/App_Themes/Classical/Classical.css",
            "~/App_Themes/Classical/LayoutLtr.css",
            "~/App_Themes/Classical/MasterPage.css"};
        // The key's type and the ControlSkin's type are the same, so the cast inside each builder
        // matches the control it receives.
        this.__controlSkins[Classical.__BuildControl__control2_skinKey] = new ControlSkin(typeof(global::System.Web.UI.WebControls.GridView), this.__BuildControl__control2);
        this.__controlSkins[Classical.__BuildControl__control5_skinKey] = new ControlSkin(typeof(global::System.Web.UI.WebControls.DropDownList), this.__BuildControl__control5);
        this.__controlSkins[Classical.__BuildControl__control6_skinKey] = new ControlSkin(typeof(global::System.Web.UI.WebControls.TextBox), this.__BuildControl__control6);

        if ((Classical.__initialized == false))
        {
            Classical.__initialized = true;
        }
    }

    /// <summary>
    /// Base directory of this theme's files.
    /// </summary>
    protected override string AppRelativeTemplateSourceDirectory => "/App_Themes/Classical/";

    protected override System.Collections.IDictionary ControlSkins => this.__controlSkins;

    protected override string[] LinkedStyleSheets => this.__linkedStyleSheets;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void __BuildControl__control3(global::System.Web.UI.WebControls.TableItemStyle __ctrl)
    {
        __ctrl.CssClass = "gridViewAlternatingRow";
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void __BuildControl__control4(global::System.Web.UI.WebControls.TableItemStyle __ctrl)
    {
        __ctrl.CssClass = "selectedRow";
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.Control __BuildControl__control2(global::System.Web.UI.Control ctrl)
    {
        global::System.Web.UI.WebControls.GridView ctrl2;
        // Throws InvalidCastException if this builder is ever given a control that is not a
        // GridView.
        ctrl2 = ((global::System.Web.UI.WebControls.GridView)(ctrl));
        ctrl2.CssClass = "gridView";
        ctrl2.AllowPaging = true;
        ctrl2.GridLines = global::System.Web.UI.WebControls.GridLines.None;
        // The row style objects are changed in place, so the helpers return nothing.
        this.__BuildControl__control3(ctrl2.AlternatingRowStyle);
        this.__BuildControl__control4(ctrl2.SelectedRowStyle);
        return ctrl2;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.Control __BuildControl__control5(global::System.Web.UI.Control ctrl)
    {
        global::System.Web.UI.WebControls.DropDownList ctrl2;
        ctrl2 = ((global::System.Web.UI.WebControls.DropDownList)(ctrl));
        // Fixed pixel width; the TextBox skin below uses 200 pixels instead.
        ctrl2.Width = new global::System.Web.UI.WebControls.Unit(204d, global::System.Web.UI.WebControls.UnitType.Pixel);
        return ctrl2;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.Control __BuildControl__control6(global::System.Web.UI.Control ctrl)
    {
        global::System.Web.UI.WebControls.TextBox ctrl2;
        ctrl2 = ((global::System.Web.UI.WebControls.TextBox)(ctrl));
        ctrl2.Width = new global::System.Web.UI.WebControls.Unit(200d, global::System.Web.UI.WebControls.UnitType.Pixel);
        return ctrl2;
    }
}
