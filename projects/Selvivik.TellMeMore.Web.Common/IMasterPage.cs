using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Common
{
    public interface IMasterPage
    {
        /// <summary>
        /// The message bar of the master page, which content pages can replace.
        /// </summary>
        SelvivikMessageBar MessageBar { get;set;}
        SelvivikMessageBar VersionInformationBar { get;}

        /// <summary>
        /// Enables the page to wait and show some animation or text.
        /// </summary>
        /// <remarks>
        /// <see href="http://en.wikipedia.org/wiki/Microsoft_Ajax_Library"/>
        /// Internally uses Microsoft Ajax.
        /// </remarks>
        bool EnableWaitingVisual { get;set;}

        /// <summary>
        /// Shows or hides the bar whose posted fields use HttpRequestKey.LanguageSwitchPrefix.
        /// </summary>
        bool LanguageSwitchBarVisible { get;set;}

        /// <summary>
        /// Sets the last breadcrumb entry together with the loader parameter needed to reload that
        /// view inside containerId.
        /// </summary>
        void SetCurrentBreadcrumbItem(SiteMapNodeKey siteMapKey, string title,
                                      DynamicControlLoaderParameter parameter, string containerId);
    }
}
