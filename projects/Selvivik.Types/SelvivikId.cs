namespace Selvivik.Types
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// A class to handle SelvivikId objects.
    /// </summary>
    // You could either add the object to the ServiceKnownType()
    // or mark it as [Serializable]. This object is marked Serializable.
    [DebuggerDisplay("{_value}")]
    [Serializable]
    public sealed class SelvivikId
    {
        #region Private Field
        /// <summary>
        /// Null is allowed here through the public constructor or setter; Empty holds string.Empty
        /// instead.
        /// </summary>
        private string _value;
        #endregion

        #region Public Fields
        /// <summary>
        /// a static readonly object of type SelvivikId corresponding to empty SelvivikId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Security", 
            "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "SelvivikId is immutable.")]
        static public readonly SelvivikId Empty = new SelvivikId();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the SelvivikId object.
        /// </summary>
        /// <param name="value">The value of the SelvivikId object.</param>
        public SelvivikId(string value)
        {
            // A null value is stored as given; Equals and GetHashCode handle it without throwing.
            _value = value;
        }

        /// <summary>
        /// Default private constructor for the Empty object
        /// </summary>
        private SelvivikId()
        {
            _value = string.Empty;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the _value of the SelvivikId.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Setting this on the shared Empty instance changes Empty for every caller,
                // despite the immutability note above.
                _value = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the string representation of the internal value.
        /// </summary>
        /// <returns>the string representation of the internal _value.</returns>
        public override string ToString()
        {
            return (_value);
        }
 
        /// <summary>
		/// Compare with a SelvivikId Object to check if the Id are the same.
		/// </summary>
        /// <param name="obj">the SelvivikId object to be compared with this object.</param>
		/// <returns>Returns true if the evaluation succeeds</returns>
        public override bool Equals(object obj)
        {
            // Any value that is not a SelvivikId, including a plain string, falls through to
            // reference equality.
            SelvivikId selvivikIdTemp = obj as SelvivikId;  // Try to cast
            if ((object)selvivikIdTemp == null) // Uses specialized Cast
            {  // bad cast, 
                return (base.Equals(obj)); // returns the default equals of its base class
            }
            else
            {
                // Unlike operator ==, this treats a null-valued id and an empty-valued id as
                // different.
                return (string.Equals(_value, selvivikIdTemp.ToString(), StringComparison.Ordinal));
            }
        }

        /// <summary>
        /// Computes the Hashcode for the internal object
        /// </summary>
        /// <returns>The HashCode corresponding to the SelvivikId. 
        /// Using of Hashcode to optimize the comparison (operator overload below)</returns>
        public override int GetHashCode()
        {
            // Ids equal under Equals share a hash because both use the same ordinal string value.
            return _value == null ? 0 : _value.GetHashCode();
        }

        /// <summary>
        /// Checks if the SelvivikId _value is NullOrEmpty.
        /// </summary>
        /// <param name="selvivikId">The SelvivikId object to check.</param>
        /// <returns>true if the SelvivikId object has a null internal _value or has an empty _value.</returns>
        static public bool IsNullOrEmpty(SelvivikId selvivikId)
        {
            // It there is no object then it is not set - return empty
            if ((object)selvivikId == null)
            {
                return (true);
            }
            // An id holding string.Empty counts the same as a null reference, so Empty == null is
            // true.
            return (System.String.IsNullOrEmpty(selvivikId._value));
        }
        #endregion

        #region Operator overload
        /// <summary>
		/// Operator overloading to compare SelvivikId Object, works for null SelvivikId and null values in SelvivikId.
		/// </summary>
        /// <param name="id1">SelvivikId 1 to evaluate equality.</param>
        /// <param name="id2">SelvivikId 2 to evaluate equality.</param>
		/// <returns>Returns true if equality succeeds.</returns>
        static public bool operator ==(SelvivikId id1, SelvivikId id2)
        {
            // Very usefull for validation of web values, some null values can be returned as empty and
            // other as null. We perform the validation to compare value for those case and to handle those
            // null references.
            if (IsNullOrEmpty(id1) && IsNullOrEmpty(id2))
            {
                return (true);     // Both are see null
            }
            if (IsNullOrEmpty(id1) || IsNullOrEmpty(id2))
            {
                // Exactly one side is empty here, so the values cannot match.
                return (false);     // One of them is set - they are not the same
            }
 
            // Compare the values
            return (id1._value.Equals(id2._value, StringComparison.Ordinal));
        }

        //! The function operator overloading to compare SelvivikId Object, works for null SelvivikId objects
        //! param: id1 SelvivikId 1 to evaluate.
        //! param: id2 SelvivikId 2 to evaluate.
        //! return Returns true if equality failed.
        static public bool operator !=(SelvivikId id1, SelvivikId id2)
        {
            // Defined through == so that null and empty stay equivalent for != as well.
            return (!(id1 == id2));
        }
        #endregion
    }
}
