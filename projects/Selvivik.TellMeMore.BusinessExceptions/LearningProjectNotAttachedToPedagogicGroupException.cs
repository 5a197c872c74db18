/*
 * Exception for a learning project that is not attached to a pedagogic group. The constructors
 * forward both ids, with an optional message and inner exception, to
 * AttachmentDoesNotExitsException. The protected constructor serves deserialization of this
 * [Serializable] type.
 */
using System;
using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	[Serializable]
	public class LearningProjectNotAttachedToPedagogicGroupException : AttachmentDoesNotExitsException
	{
		/// <summary>
		/// Pass the learning project id first and the pedagogic group id second; swapping the
		/// arguments hands them to the base in the wrong positions.
		/// </summary>
		public LearningProjectNotAttachedToPedagogicGroupException(SelvivikId learningProjectId, SelvivikId pedagogicGroupId)
			: base(learningProjectId, pedagogicGroupId)
		{
		}

		public LearningProjectNotAttachedToPedagogicGroupException(SelvivikId learningProjectId, SelvivikId pedagogicGroupId, String message)
			: base(learningProjectId, pedagogicGroupId, message)
		{
		}

		public LearningProjectNotAttachedToPedagogicGroupException(SelvivikId learningProjectId, SelvivikId pedagogicGroupId, String message, Exception innerException)
			: base(learningProjectId, pedagogicGroupId, message, innerException)
		{
		}

		protected LearningProjectNotAttachedToPedagogicGroupException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
