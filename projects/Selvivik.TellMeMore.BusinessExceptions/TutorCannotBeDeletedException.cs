/*
 * Exception type for a tutor id that cannot be deleted. Its constructors pass the id, message and
 * inner exception straight to the deletion base class, and its only addition is the IdDescription
 * text it supplies to that base.
 */
using System;
using System.Runtime.Serialization;

using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Summary description for TutorCannotBeDeletedException.
	/// </summary>
	[Serializable]
	public class TutorCannotBeDeletedException : ObjectCannotBeDeletedException 
	{
		public TutorCannotBeDeletedException(SelvivikId tutorId) : base(tutorId)
		{
		}

		public TutorCannotBeDeletedException(SelvivikId tutorId, string message) : base(tutorId, message)
		{
		}

		public TutorCannotBeDeletedException(SelvivikId tutorId, string message, Exception innerException) : base(tutorId, message, innerException)
		{
		}
	
    protected TutorCannotBeDeletedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	
    /// <summary>
    /// Overrides the base class's label for the held id and returns the constant "Tutor", whatever
    /// id was given.
    /// </summary>
    protected override string IdDescription
    {
      get {return "Tutor";}
    }
	}
}
