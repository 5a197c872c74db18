using System.Configuration;

namespace Selvivik.TellMeMore.Cache.Provider.Configuration
{
	/// <summary>
	/// Section holding the providers collection; each provider interface looks up its own section.
	/// </summary>
	internal class ProviderSection : ConfigurationSection
	{
		/// <summary>
		/// Static Methods for obtein a current Section for a specific provider
		/// </summary>
		/// <param name="providerName">Provider name exemple ProviderGenerateRelativePath </param>
		/// <returns></returns>
		public static ProviderSection GetCurrent(string providerName)
		{
			// Returns null when no section has this name, and the caller then fails on the
			// Providers access.
			return (ProviderSection)ConfigurationManager.GetSection(providerName);
		}


		#region Public Properties

		[ConfigurationProperty("providers", IsRequired = true)]
		public ProviderCollectionElement Providers
		{
			get { return (ProviderCollectionElement)this["providers"]; }
		}

		#endregion
	}
}
