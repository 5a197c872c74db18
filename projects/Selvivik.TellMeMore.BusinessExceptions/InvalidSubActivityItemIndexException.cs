using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Thrown when an invalid sub-activity item index is supplied
	/// </summary>
	[Serializable]
	public class InvalidSubActivityItemIndexException : BusinessException
	{
		/// <summary>
		/// Held outside the base exception state, so it survives serialisation only through the
		/// "InvalidSubActivityItemIndex" entry written in GetObjectData and read back in the
		/// serialisation constructor.
		/// </summary>
		private int _invalidSubActivityItemIndex;

		/// <summary>
		/// Sub-Activity Item Index involved in the exception
		/// </summary>
		public Int32 InvalidSubActivityItemIndex
		{
			get
			{
				return _invalidSubActivityItemIndex;
			}
			set
			{
				_invalidSubActivityItemIndex = value;
			}
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidSubActivityItemIndexException"/> class
		/// </summary>
		public InvalidSubActivityItemIndexException(int invalidSubActivityItemIndex)
		{
			_invalidSubActivityItemIndex = invalidSubActivityItemIndex;
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidSubActivityItemIndexException"/> class
		/// </summary>
		/// <param name="message">Message describing this exception</param>
		public InvalidSubActivityItemIndexException(int invalidSubActivityItemIndex, string message)
			: base(message)
		{
			_invalidSubActivityItemIndex = invalidSubActivityItemIndex;
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidSubActivityItemIndexException"/> class
		/// </summary>
		/// <param name="message">Message describing this exception</param>
		/// <param name="innerException">Exception that caused this exception</param>
		public InvalidSubActivityItemIndexException(int invalidSubActivityItemIndex, string message, Exception innerException)
			: base(message, innerException)
		{
			_invalidSubActivityItemIndex = invalidSubActivityItemIndex;
		}

		/// <summary>
		/// Used when serialising\de-serialising
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected InvalidSubActivityItemIndexException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
			// The key must match the one written in GetObjectData exactly; GetInt32 throws if the
			// entry is missing, so payloads written without it cannot be read.
			_invalidSubActivityItemIndex = info.GetInt32("InvalidSubActivityItemIndex");
		}

		/// <summary>
		/// Allows serialisation across remoting boundaries
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base data goes first so the message, inner exception and stack survive; the
			// index is then added alongside it.
			base.GetObjectData(info, context);
			info.AddValue("InvalidSubActivityItemIndex", _invalidSubActivityItemIndex);
		}

		/// <summary>
		/// Returns a message including a description of the exception and invalid 
		/// sub-activity item index that was passed to the constructor
		/// </summary>
		public override String Message
		{
			get
			{
				// The invariant format keeps the text the same on every machine, so index 7 always
				// yields "... [The SubActivityItemIndex 7 was invalid]" after the base message,
				// whatever the current culture.
				return base.Message + String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, 
					" [The SubActivityItemIndex {0} was invalid]", 
					InvalidSubActivityItemIndex.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	}
}
