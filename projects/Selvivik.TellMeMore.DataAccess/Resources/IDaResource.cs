using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Resources{
	/// <summary>
	/// Resource data access. The generic reader members are part of the contract, but DaResource
	/// throws for LoadById and SelectAll.
	/// </summary>
	public interface IDaResource : IDaDataReader<Dictionary<string, Collection<string>>>, IDaTransaction{
		/// <summary>
		/// Gets the resource string from the specified language identifier.
		/// </summary>
		/// <param name="languageId">The language identifier.</param>
		/// <param name="resourceName">The resource name.</param>
		/// <returns></returns>
		string GetResource(string languageId, string resourceName);
		/// <summary>
		/// Gets the resource string from the specified language identifier. (V10)
		/// </summary>
		/// <param name="languageId">The language identifier.</param>
		/// <param name="resourceId">The Id resource.</param>
		/// <returns></returns>
		string GetResource(string languageId, int resourceId);

		/// <summary>
		/// Gets the fallback language list.
		/// </summary>
		/// <param name="languageId">The language identifier.</param>
		/// <returns></returns>
		Collection<string> GetFallbackLanguages(string languageId);

		/// <summary>
		/// Fills the list of alternative languages from DB.
		/// </summary>
		/// <returns></returns>
		Dictionary<string, Collection<string>> GetAlternativeLanguages();
	}
}
