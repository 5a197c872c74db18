/*
 * Exception for a pupil that is not attached to an administrative group. The constructors forward
 * both ids, with an optional message and inner exception, to AttachmentDoesNotExitsException. The
 * protected constructor serves deserialization.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	[Serializable]
	public class PupilNotAttachedToAdministrativeGroupException : AttachmentDoesNotExitsException
	{
		/// <summary>
		/// Pass the pupil id first and the administrative group id second; swapping the arguments
		/// hands them to the base in the wrong positions.
		/// </summary>
		public PupilNotAttachedToAdministrativeGroupException(SelvivikId pupilId, SelvivikId administrativeGroupId)
			: base(pupilId, administrativeGroupId)
		{
		}

		public PupilNotAttachedToAdministrativeGroupException(SelvivikId pupilId, SelvivikId administrativeGroupId, String message)
			: base(pupilId, administrativeGroupId, message)
		{
		}

		public PupilNotAttachedToAdministrativeGroupException(SelvivikId pupilId, SelvivikId administrativeGroupId, String message, Exception innerException)
			: base(pupilId, administrativeGroupId, message, innerException)
		{
		}

		protected PupilNotAttachedToAdministrativeGroupException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
