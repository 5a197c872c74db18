using System.Threading;
using Selvivik.TellMeMore.Internationalization;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Sokratis
{
    /// <summary>
    /// A set of localized strings, read by their identifier in the interface language of the
    /// current thread.
    /// </summary>
    public sealed class LocalizedStrings
    {
        /// <summary>
        /// Gets the string of the given identifier in the current interface language (or its
        /// fallback languages); the identifier's name when no language has it.
        /// </summary>
        public string Get(StringId id)
        {
            return Strings.Instance.GetString(id.ToString(), Thread.CurrentThread.CurrentUICulture.Name);
        }
    }
}
