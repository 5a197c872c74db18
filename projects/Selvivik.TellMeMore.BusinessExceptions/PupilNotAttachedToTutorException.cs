/*
 * Exception type that ties a tutor id and a pupil id together. Each of its constructors passes the
 * two ids, and any message and inner exception, unchanged to the attachment base exception, and it
 * adds no state of its own.
 */
using System;
using System.Runtime.Serialization;

using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Summary description for PupilNotAttachedToTutorException.
	/// </summary>
	[Serializable]
	public class PupilNotAttachedToTutorException : AttachmentDoesNotExitsException 
	{
		public PupilNotAttachedToTutorException(SelvivikId tutorId, SelvivikId pupilId): base(tutorId, pupilId)
		{
		}

		public PupilNotAttachedToTutorException(SelvivikId tutorId, SelvivikId pupilId, string message) : base(tutorId, pupilId, message)
		{
		}

		public PupilNotAttachedToTutorException(SelvivikId tutorId, SelvivikId pupilId, string message, Exception innerException) : base(tutorId, pupilId, message, innerException)
		{
		}
	
    /// <summary>
    /// Deserialization constructor. Restoring state is left wholly to the base class, because this
    /// type declares no fields.
    /// </summary>
    protected PupilNotAttachedToTutorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
