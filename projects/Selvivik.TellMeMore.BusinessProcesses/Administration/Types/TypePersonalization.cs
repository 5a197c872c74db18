using System;

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Types
{
    /// <summary>
    /// Type class representing the <c>Personalization</c> type.
    /// </summary>
    internal class TypePersonalization
    {
        #region Constants
        /// <summary>
        /// Min personalization length.
        /// </summary>
        public const int MinPersonalizationLength = 0;

        /// <summary>
        /// Max personalization length.
        /// </summary>
        public const int MaxPersonalizationLength = 20;
        #endregion

        #region Constructors
        /// <summary>
        ///Empty constructor.
        /// </summary>
        private TypePersonalization()
        {
        }
        #endregion

        #region IsValid methods
        /// <summary>
        /// Checks that the personalization is valid.
        /// </summary>
        /// <param name="personalization">Personalization to check.</param>
        /// <returns>True is personalization is valid, false otherwise.</returns>
        public static bool IsValid(string personalization)
        {
            // The minimum of 0 makes the first test always true, so "" is accepted and only the
            // 20-unit upper bound can reject. Length counts UTF-16 code units, not visible
            // characters. A null value throws NullReferenceException rather than returning false.
            return ((personalization.Length >= MinPersonalizationLength) && (personalization.Length <= MaxPersonalizationLength));
        }
        #endregion
    }
}
