using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Thrown when: 
	/// Non-market user attempts to access locked content
	/// </summary>
	[Serializable]
	public class MarketAccessDeniedException : AccessDeniedException
	{
		/// <summary>
		/// Initialises a new instance of the <see cref="MarketAccessDeniedException"/> class.
		/// </summary>
		public MarketAccessDeniedException()
			: base()
		{
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="MarketAccessDeniedException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		public MarketAccessDeniedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="MarketAccessDeniedException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="innerException">Inner exception.</param>
		public MarketAccessDeniedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="MarketAccessDeniedException"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		/// <param name="context">Context.</param>
		protected MarketAccessDeniedException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
	}
}
