/*
 * Pairs a reference string with a MediumType as a serializable data contract with two read-write
 * properties. The constructor starts an instance with an empty reference and an Undefined type.
 * ToString prints both values inside braces.
 */
using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	[DataContract]
	public class Medium
	{
		#region Members

		private string _reference;
		private MediumType _mediumType;

		#endregion Members

		#region Properties

		[DataMember]
		public string Reference
		{
			get { return _reference; }
			set { _reference = value; }
		}

		[DataMember]
		public MediumType MediumType
		{
			get { return _mediumType; }
			set { _mediumType = value; }
		}

		#endregion Properties

        #region Constructors

        /// <summary>
        /// The data contract serializer creates objects without running constructors. These
        /// defaults apply only to instances built with new, and a deserialized Medium missing a
        /// reference holds null.
        /// </summary>
        public Medium()
        {
            // Defaults to an empty string, so ToString never shows a null reference.
            _reference = String.Empty;
            _mediumType = MediumType.Undefined;
        }

        #endregion Constructors

        #region Methods

        public override string ToString()
		{
			// For example, Text with reference "intro" prints {Text, intro}, and a null reference
			// prints {Text, }. MediumType gives several names to one value, such as Image, Picture
			// and Cell, so the type name printed may be any of them.
			return "{" + MediumType + ", " + _reference + "}";
		}

		#endregion Methods
	}
}
