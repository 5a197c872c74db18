using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Thrown whenever a pupil, which is already attached to a tutor, is attempted to be attached
	/// to the same tutor
	/// </summary>
	[Serializable]
	public class PupilAlreadyAttachedToTutorException : AttachmentAlreadyExistsException
	{
		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="PupilAlreadyAttachedToTutorException"/> class
		/// </summary>
		/// <param name="tutorId">The Selvivik ID for the tutor to which the pupil is already attached</param>
		/// <param name="pupilId">The Selvivik ID for the pupil already attached to the tutor</param>
		public PupilAlreadyAttachedToTutorException(SelvivikId tutorId, SelvivikId pupilId)
			: base(tutorId, pupilId)
		{
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="PupilAlreadyAttachedToTutorException"/> class
		/// </summary>
		/// <param name="tutorId">The Selvivik ID for the tutor to which the pupil is already attached</param>
		/// <param name="pupilId">The Selvivik ID for the pupil already attached to the tutor</param>
		/// <param name="message">Message describing this exception</param>
		public PupilAlreadyAttachedToTutorException(SelvivikId tutorId, SelvivikId pupilId, String message)
			: base(tutorId, pupilId, message)
		{
		}

		/// <summary>
		/// Initialises a new instance of the
		/// <see cref="PupilAlreadyAttachedToTutorException"/> class
		/// </summary>
		/// <param name="tutorId">The Selvivik ID for the tutor to which the pupil is already attached</param>
		/// <param name="pupilId">The Selvivik ID for the pupil already attached to the tutor</param>
		/// <param name="message">Message describing this exception</param>
		/// <param name="innerException">Exception causing this exception</param>
		public PupilAlreadyAttachedToTutorException(SelvivikId tutorId, SelvivikId pupilId, String message, Exception innerException)
			: base(tutorId, pupilId, message, innerException)
		{
		}

		/// <summary>
		/// Used when serialising\de-serialising
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected PupilAlreadyAttachedToTutorException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
