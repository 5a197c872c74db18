/*
 * Exception for a learning project that is already attached to a pedagogic group. The constructors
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
	public class LearningProjectAlreadyAttachedToPedagogicGroupException : AttachmentAlreadyExistsException
	{
		/// <summary>
		/// Pass the learning project id first and the pedagogic group id second; swapping the
		/// arguments hands them to the base in the wrong positions.
		/// </summary>
		public LearningProjectAlreadyAttachedToPedagogicGroupException(SelvivikId learningProjectId, SelvivikId pedagogicGroupId)
			: base(learningProjectId, pedagogicGroupId)
		{
		}

		public LearningProjectAlreadyAttachedToPedagogicGroupException(SelvivikId learningProjectId, SelvivikId pedagogicGroupId, String message)
			: base(learningProjectId, pedagogicGroupId, message)
		{
		}

		public LearningProjectAlreadyAttachedToPedagogicGroupException(SelvivikId learningProjectId, SelvivikId pedagogicGroupId, String message, Exception innerException)
			: base(learningProjectId, pedagogicGroupId, message, innerException)
		{
		}

		protected LearningProjectAlreadyAttachedToPedagogicGroupException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
