using System;

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Types
{
    /// <summary>
    /// Type class representing the <c>Name</c> type.
    /// </summary>
    internal class TypeName
    {
        #region Constants
        /// <summary>
        /// Min name length.
        /// </summary>
        public const int MinNameLength = 1;

        /// <summary>
        /// Max name length.
        /// </summary>
        public const int MaxNameLength = 50;
        #endregion

        #region Constructors
        /// <summary>
        ///Empty constructor.
        /// </summary>
        private TypeName()
        {
        }
        #endregion

        #region IsValid methods
        /// <summary>
        /// Checks that the name is valid.
        /// </summary>
        /// <param name="name">Name to check.</param>
        /// <returns>True is name is valid, false otherwise.</returns>
        public static bool IsValid(string name)
        {
            // Length counts UTF-16 code units, so "" fails and a 50-unit name passes. A null name
            // throws NullReferenceException instead of returning false, so callers must check for
            // null before calling.
            return ((name.Length >= MinNameLength) && (name.Length <= MaxNameLength));
        }
        #endregion
    }
}
