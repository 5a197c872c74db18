using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Sokratis
{
    /// <summary>
    /// Localized strings of the administration business processes (Singleton).
    /// </summary>
    public sealed class L10n
    {
        private readonly LocalizedStrings _commonStrings = new LocalizedStrings();

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static L10n Instance
        {
            get { return Singleton<L10n>.Instance; }
        }

        private L10n()
        {
        }

        /// <summary>
        /// Gets the strings shared by the administration business processes.
        /// </summary>
        public LocalizedStrings CommonStrings
        {
            get { return _commonStrings; }
        }
    }
}
