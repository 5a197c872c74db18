using System;
using System.Collections.Specialized;

namespace Selvivik.TellMeMore.Cache.Provider
{
	/// <summary>
	/// Base for configured cache providers; the factory calls Initialize once per instance, right
	/// after the parameterless constructor runs.
	/// </summary>
	public class CacheProviderBase : IProvider
	{
		private NameValueCollection _settings;

		private string _nameProvider;
		/// <summary>
		/// exemple ProviderGenerateRelativePath 
		/// </summary>
		public string NameProvider
		{
			get { return _nameProvider; }
		}

		/// <summary>
		/// set Attribut Provider
		/// set Attribut NameValueCollection Setting
		/// </summary>
		/// <param name="providerName"></param>
		/// <param name="settings"></param>
		public virtual void Initialize(string providerName, NameValueCollection settings)
		{
			_nameProvider = providerName;
			_settings = settings;
		}

		/// <summary>
		/// Get value setting by setting Key
		/// </summary>
		/// <param name="settingName"></param>
		/// <returns></returns>
		protected string GetSetting(String settingName)
		{
			// NameValueCollection returns null for a missing key rather than throwing, so a
			// missing setting yields null; a null _settings before Initialize throws instead.
			try
			{
				return _settings[settingName];
			}
			catch (System.Collections.Generic.KeyNotFoundException)
			{
				return null;
			}
		}


	}
}
