using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Navigation
{
	/// <summary>
	/// Thrown when no tracking is found for a sub-activity id (the sub-activity was never built).
	/// </summary>
	[Serializable]
	public class InvalidSubActivityIdException : InvalidSelvivikIdException
	{
		protected override string IdDescription
		{
			get { return "SubActivity"; }
		}

		public InvalidSubActivityIdException(SelvivikId subActivityId, String message)
			: base(subActivityId, message)
		{
		}

		protected InvalidSubActivityIdException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
