namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Item inside the StyledDropDownList
    /// </summary>
    public class StyledDropDownListItem
    {
        /// <summary>
        /// Gets or sets the text for this item
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the value for this item
        /// </summary>
        public string Value { get; set; }
    }
}
