/*
 * One-letter string codes for the browse, insert and update view modes.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// Defines the ViewModeType
    /// </summary>
    public struct ViewModeType
    {
        public const string Browser = "B";
        public const string Insert = "I";
        public const string Update = "U";
    }
}
