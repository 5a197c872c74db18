namespace Selvivik.Web.WebControls
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Event arguments for dropdown list selection
    /// </summary>
    [Serializable]
    public class SelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets selected index
        /// </summary>
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets selected item value
        /// </summary>
        public string SelectedValue { get; set; }

        /// <summary>
        /// Gets or sets the text of selected item
        /// </summary>
        public string SelectedText { get; set; }

        /// <summary>
        /// Parse selection event argument
        /// </summary>
        /// <param name="eventArgument">string of combination of selected index, value and text</param>
        /// <returns>SelectionEventArgs instance</returns>
        public static SelectionEventArgs Parse(string eventArgument)
        {
            // "3|en|English" gives index 3, value "en" and text "English"; fewer than three parts
            // throws IndexOutOfRangeException and a non-number first part throws FormatException.
            string[] args = eventArgument.Split('|');
            SelectionEventArgs eventArg = new SelectionEventArgs();
            // The index is parsed with the current culture, so client and server must agree on the
            // digit format.
            eventArg.SelectedIndex = int.Parse(args[0], CultureInfo.CurrentCulture);
            eventArg.SelectedValue = args[1];
            eventArg.SelectedText = args[2];
            return eventArg;
        }
    }
}
