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
        AutoLinkStyle
    }
}
