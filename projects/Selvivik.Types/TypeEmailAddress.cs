namespace Selvivik.Types
{
    /// <summary>
    /// A basic type to validate an email address string.
    /// </summary>
    public sealed class TypeEmailAddress
    {
        /// <summary>
        /// Minimum emailAddress length.
        /// </summary>
        public const int MinEmailAddressLength = 6;

        /// <summary>
        /// Maximum emailAddress length.
        /// </summary>
        public const int MaxEmailAddressLength = 320;

        /// <summary>
        /// Private constructor to avoid instantiation.
        /// </summary>
        private TypeEmailAddress()
        {}

        /// <summary>
        /// Test an email address string for validity (standard check).
        /// </summary>
        /// <param name="emailAddress">The email string to test.</param>
        /// <returns>True if the email string is valid, false otherwise.</returns>
        public static bool IsValid(string emailAddress)
        {
            // check min and max length...
            if (emailAddress.Length < MinEmailAddressLength || emailAddress.Length > MaxEmailAddressLength)
            {
                // Null input throws NullReferenceException on Length rather than returning false.
                return (false);
            }
            else
            {
                // ... and that there's an @ in there
                return ((emailAddress.IndexOf('@') >= 1) ? true : false);
            }
        }
    }
}
