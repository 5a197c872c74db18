using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Thrown when an invalid Tracking ID is supplied
	/// </summary>
	[Serializable]
	public class InvalidTrackingIdException : InvalidSelvivikIdException
	{
		/// <summary>
		/// Names the kind of id for the inherited message; this class adds no fields, so
		/// serialisation is left wholly to the base.
		/// </summary>
		protected override string IdDescription
		{
			// Changing this word changes the text of every message for an invalid tracking id.
			get { return "Tracking"; }
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidTrackingIdException"/> class
		/// </summary>
		/// <param name="trackingId">Tracking ID involved in the exception</param>
		public InvalidTrackingIdException(SelvivikId trackingId)
			: base(trackingId)
		{
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidTrackingIdException"/> class
		/// </summary>
		/// <param name="trackingId">Tracking ID involved in the exception</param>
		/// <param name="message">Message describing this exception</param>
		public InvalidTrackingIdException(SelvivikId trackingId, String message)
			: base(trackingId, message)
		{
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="InvalidTrackingIdException"/> class
		/// </summary>
		/// <param name="trackingId">Tracking ID involved in the exception</param>
		/// <param name="message">Message describing this exception</param>
		/// <param name="innerException">Exception that caused this exception</param>
		public InvalidTrackingIdException(
			SelvivikId trackingId,
			String message,
			Exception innerException)
			: base(trackingId, message, innerException)
		{
		}

		/// <summary>
		/// Used when serialising\de-serialising
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected InvalidTrackingIdException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
