using System;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Cache.Provider
{
	/// <summary>
	/// Représente les exceptions des providers de cache.
	/// </summary>
	[Serializable]

	public class CacheProviderException : Exception
	{
		/// <summary>
		/// Constructeur
		/// </summary>
		public CacheProviderException() { }

		/// <summary>
		/// Constructeur de l'exception possédant un message en paramètre.
		/// </summary>
		/// <param name="message">Le message d'erreur.</param>
		public CacheProviderException(string message) : base(message) { }

		/// <summary>
		/// Constructeur de l'exception.
		/// </summary>
		/// <param name="message">Le message d'erreur.</param>
		/// <param name="innerException">L'exception précédemment déclenchée.</param>
		public CacheProviderException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Constructeur de l'exception protégée.
		/// </summary>
		/// <param name="info">Les informations liées à l'exception.</param>
		/// <param name="context">Le contexte.</param>
		protected CacheProviderException(SerializationInfo info, StreamingContext context) : base(info, context) { }

	}
}
