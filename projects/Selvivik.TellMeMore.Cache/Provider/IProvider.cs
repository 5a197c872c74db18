using System.Collections.Specialized;

namespace Selvivik.TellMeMore.Cache.Provider
{
	/// <summary>
	/// Implementers need a parameterless constructor because the factory creates them through
	/// Activator.
	/// </summary>
	public interface IProvider
	{
		/// <summary>
		/// Initialize the provider having a specific Name and a configuration file name
		/// should always contain a void constructor
		/// </summary>
		/// <param name="providerName"></param>
		/// <param name="settings"></param>
		void Initialize(string providerName, NameValueCollection settings);
	}
}
