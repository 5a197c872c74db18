namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Enumerate the display mode.
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// Embedded is zero and therefore the default.
        /// </summary>
        Embedded, Floating, Anchored, Small, Static, Horinzontal, InputWithReferences, Three_Rows
    }
}
