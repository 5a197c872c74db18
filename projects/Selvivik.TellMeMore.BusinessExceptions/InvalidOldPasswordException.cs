using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// The old password given to change a user account's password does not match the stored one.
	/// </summary>
	[Serializable]
	public class InvalidOldPasswordException : BusinessException
	{
		public InvalidOldPasswordException()
		{
		}

		public InvalidOldPasswordException(string message) : base(message)
		{
		}

		public InvalidOldPasswordException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected InvalidOldPasswordException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
