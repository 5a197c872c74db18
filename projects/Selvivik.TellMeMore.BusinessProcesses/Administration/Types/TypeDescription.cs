#region Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeDescription

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Types
{
    /// <summary>
    /// Proposes some internal methods
    /// relatives to the "Description" object creation.
    /// </summary>
    internal class TypeDescription
    {
        #region Constants
        /// <summary>
        /// Minimum length for a human 'expression' / 'description'.
        /// </summary>
        public const int MinDescriptionLength = 0;

        /// <summary>
        /// Maximum length for a human 'expression' / 'description'.
        /// </summary>
        public const int MaxDescriptionLength = 128;
        #endregion

        #region Constructor
        /// <summary>
        /// Private constructor: the class only offers static members and is never instantiated.
        /// </summary>
        private TypeDescription()
        { }
        #endregion

        #region Public Methods

        /// <summary>
        /// Check if the parameter length <c>parameterValue</c> is between
        /// <c>TypeDescription.MinDescriptionLength</c>
        /// and <c>TypeDescription.MaxDescriptionLength</c>.
        /// </summary>
        /// <param name="description">the value to validate.</param>
        /// <returns><c>true</c> the parameter is valid.</returns>
        public static bool IsValid(string description)
        {
            // Both bounds are inclusive, so lengths 0 through 128 pass; a 128-character string is
            // valid and 129 is not. With a minimum of 0 the lower test always holds, so an empty
            // string is valid. A null argument throws on Length rather than returning false.
            return (   (description.Length >= MinDescriptionLength)
                    && (description.Length <= MaxDescriptionLength));
        }

        #endregion
    }
}

#endregion Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeDescription
