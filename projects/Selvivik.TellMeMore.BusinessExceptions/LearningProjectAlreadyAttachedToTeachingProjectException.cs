/*
 * Exception for a learning project that is already attached to a teaching project. The
 * constructors forward both ids, with an optional message and inner exception, to
 * AttachmentAlreadyExistsException. The protected constructor serves deserialization of this
 * [Serializable] type.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	[Serializable]
	public class LearningProjectAlreadyAttachedToTeachingProjectException : AttachmentAlreadyExistsException
	{
		/// <summary>
		/// Pass the learning project id first and the teaching project id second; swapping the
		/// arguments hands them to the base in the wrong positions.
		/// </summary>
		public LearningProjectAlreadyAttachedToTeachingProjectException(SelvivikId learningProjectId, SelvivikId teachingProjectId)
			: base(learningProjectId, teachingProjectId)
		{
		}

		public LearningProjectAlreadyAttachedToTeachingProjectException(SelvivikId learningProjectId, SelvivikId teachingProjectId, String message)
			: base(learningProjectId, teachingProjectId, message)
		{
		}

		public LearningProjectAlreadyAttachedToTeachingProjectException(SelvivikId learningProjectId, SelvivikId teachingProjectId, String message, Exception innerException)
			: base(learningProjectId, teachingProjectId, message, innerException)
		{
		}

		protected LearningProjectAlreadyAttachedToTeachingProjectException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
