namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// A enum represents different styling mode of selvivik button,
    /// Default mode doesn't apply any style scheme, everything can
    /// be implemented in css. AutoStyle will apply pre-designed CSS
    /// automatically, and CustomStyle mode is possible to define sets
    /// of css classes.
    /// </summary>
    public enum SelvivikButtonStyle
    {
        /// <summary>
        /// Order matters if values are persisted as integers; Default is zero and so is the default
        /// for unset fields.
        /// </summary>
        Default,
        CustomStyle,
        AutoStyle,
        AutoLinkStyle,
        /// <summary>
        /// Push button, menu button and caller-provided looks: the four state css classes are given
        /// by the caller, as in CustomStyle.
        /// </summary>
        Pushbutton,
        Menu,
        CssClassProvidedStyle,
        /// <summary>
        /// Validation, legacy, link and icon-with-text buttons: like Default, no style scheme is
        /// applied and the look comes from the css classes set through SetCssClass/SetActive.
        /// </summary>
        Validation,
        Legacy,
        link,
        Icon_text
    }
}
