namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// It is able to generate dynamically a <see cref="DynamicalSiteMapNode"/> from a user input
    /// </summary>
    public interface IDynamicalSiteMapItem
    {
        /// <summary>
        /// The key of the fixed site-map node under which the generated node is placed.
        /// </summary>
        SiteMapNodeKey SiteMapNodeKey { get; }
        string SiteMapNodeTitle { get; }
    }
}
