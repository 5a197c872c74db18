/*
 * Exception for a pupil that is already attached to an administrative group. The constructors
 * forward both ids, with an optional message and inner exception, to
 * AttachmentAlreadyExistsException. The protected constructor serves deserialization of this
 * [Serializable] type.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	[Serializable]
	public class PupilAlreadyAttachedToAdministrativeGroupException : AttachmentAlreadyExistsException
	{
		/// <summary>
		/// Pass the pupil id first and the administrative group id second; swapping the arguments
		/// hands them to the base in the wrong positions.
		/// </summary>
		public PupilAlreadyAttachedToAdministrativeGroupException(SelvivikId pupilId, SelvivikId administrativeGroupId)
			: base(pupilId, administrativeGroupId)
		{
		}

		public PupilAlreadyAttachedToAdministrativeGroupException(SelvivikId pupilId, SelvivikId administrativeGroupId, String message)
			: base(pupilId, administrativeGroupId, message)
		{
		}

		public PupilAlreadyAttachedToAdministrativeGroupException(SelvivikId pupilId, SelvivikId administrativeGroupId, String message, Exception innerException)
			: base(pupilId, administrativeGroupId, message, innerException)
		{
		}

		protected PupilAlreadyAttachedToAdministrativeGroupException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
