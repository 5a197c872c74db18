using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Thrown when an invalid answer is knowingly supplied by the UserController, ie:
	/// ActivityType.DialogueActivity only takes an InvalidUserAnswer as input.  There
	/// are three other exceptions thrown when an answer cannot be understood.
	/// </summary>
	[Serializable]
	public class InvalidUserAnswerException : BusinessException
	{
		/// <summary>
		/// The activity type is the only detail this exception adds; it is kept across
		/// serialisation under the "TypeOfActivity" key.
		/// </summary>
		private ActivityType _typeOfActivity;

		/// <summary>
		/// The type of activity that was expecting the input
		/// </summary>
		public ActivityType TypeOfActivity
		{
			get
			{
				return _typeOfActivity;
			}
			set
			{
				_typeOfActivity = value;
			}
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidUserAnswerException"/> class
		/// </summary>
		public InvalidUserAnswerException(ActivityType typeOfActivity)
		{
			_typeOfActivity = typeOfActivity;
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidUserAnswerException"/> class
		/// </summary>
		/// <param name="message">Message describing this exception</param>
		public InvalidUserAnswerException(ActivityType typeOfActivity, String message)
			: base(message)
		{
			_typeOfActivity = typeOfActivity;
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidUserAnswerException"/> class
		/// </summary>
		/// <param name="message">Message describing this exception</param>
		/// <param name="innerException">Exception that caused this exception</param>
		public InvalidUserAnswerException(
			ActivityType typeOfActivity, 
			String message,
			Exception innerException)
			: base(message, innerException)
		{
			_typeOfActivity = typeOfActivity;
		}

		/// <summary>
		/// Used when serialising\de-serialising
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected InvalidUserAnswerException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
			// The key must match GetObjectData; GetValue throws when the entry is missing, and the
			// cast needs the stored value to be an ActivityType.
			_typeOfActivity = (ActivityType) info.GetValue("TypeOfActivity", typeof(ActivityType));
		}

		/// <summary>
		/// Allows serialisation across remoting boundaries
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Stored as an ActivityType object and read back with GetValue, so both sides must go
			// on using the same type.
			info.AddValue("TypeOfActivity", _typeOfActivity);
		}

		/// <summary>
		/// Returns a message including a description of the exception and invalid 
		/// answer that was passed to the constructor
		/// </summary>
		public override String Message
		{
			get
			{
				// Unlike the index exception no leading space is added, so a base message "Bad
				// input" becomes "Bad input[Invalid UserAnswer given for activity ...]". The enum
				// is written with its name, or its number when that value has no name.
				return base.Message + "[Invalid UserAnswer given for activity " + TypeOfActivity.ToString() + ".]";
			}
		}
	}
}
