namespace Selvivik.Web.WebControls
{
    using System;

    /// <summary>
    /// Selvivik Pagination event.
    /// </summary>
    public class PaginationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the original page number.
        /// </summary>
        public int OriginalPageNumber { get; set; }

        /// <summary>
        /// Gets or sets the target page number.
        /// </summary>
        public int TargetPageNumber { get; set; }

        /// <summary>
        /// Gets or sets the total number page count
        /// </summary>
        public int TotalPage { get; set; }
    }
}
