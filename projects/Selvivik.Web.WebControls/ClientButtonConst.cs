namespace Selvivik.Web.WebControls 
{
    public struct ClientButtonConst
    {
        /// <summary>
        /// This two value of string will be assigned to the client href attribute,
        /// if the .ClientHref property were not set.
        /// </summary>
        public const string DefaultText = "&nbsp;";

        /// <summary>
        /// The link target used when ClientHref is unset, so that clicking does not navigate.
        /// </summary>
        public const string ClientHrefScript = @"javascript:void(0)";
    }
}
