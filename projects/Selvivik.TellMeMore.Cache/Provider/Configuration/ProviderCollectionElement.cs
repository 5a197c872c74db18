using System.Configuration;

namespace Selvivik.TellMeMore.Cache.Provider.Configuration
{
	/// <summary>
	/// The providers collection of a provider section, with the name of its default provider.
	/// </summary>
	[ConfigurationCollection(typeof(ProviderElement))]
	internal class ProviderCollectionElement : ConfigurationElementCollection
	{
		[ConfigurationProperty("defaultProvider", IsRequired = false)]
		public string DefaultProvider
		{
			get { return (string)this["defaultProvider"]; }
			set { this["defaultProvider"] = value; }
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new ProviderElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((ProviderElement)element).Key;
		}
	}
}
