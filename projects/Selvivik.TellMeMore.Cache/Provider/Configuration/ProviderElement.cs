/*
 * Reads one provider entry from configuration: the required name and type attributes become typed
 * properties, every other attribute is gathered into Settings, and once reading ends the element
 * is rejected unless its type implements IProvider.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using System.Xml;


namespace Selvivik.TellMeMore.Cache.Provider.Configuration
{
	internal class ProviderElement : ConfigurationElement
	{

		#region Public Properties

		[ConfigurationProperty("name", IsRequired = true, IsKey = true)]
		public string Name
		{
			get { return (string)this["name"]; }
			set { this["name"] = value; }
		}



		[ConfigurationProperty("type", IsRequired = true), TypeConverter(typeof(TypeNameConverter))]
		public Type Type
		{
			get { return (Type)this["type"]; }
			set { this["type"] = value; }
		}

		#endregion

		#region Private Fileds

		private NameValueCollection settings = new NameValueCollection();

		#endregion

		#region Private Methods

		/// <summary>
		/// Filter for FindInterfaces: it matches only IProvider itself, so the result length is 1
		/// when the type implements it and 0 otherwise.
		/// </summary>
		private bool IsProvider(Type type, object o)
		{
			return type == typeof(IProvider);
		}

		#endregion

		protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey)
		{
			base.DeserializeElement(reader, serializeCollectionKey);

			// if the specified type doesn't implement IProvider we raise an exception
			if (Type.FindInterfaces(new TypeFilter(IsProvider), null).Length != 1)
			{
				throw new ConfigurationErrorsException("Type does not implement IProvider");
			}
		}


		#region Redefined Methods

		public NameValueCollection Settings
		{
			get { return settings; }
		}

		/// <summary>
		/// Returning true accepts any attribute besides name and type instead of failing; for
		/// example, an attribute size="10" ends up as Settings["size"] = "10".
		/// </summary>
		protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
		{
			settings.Add(name, value);
			return true;
		}

		public string Key
		{
			get
			{
				return Name;
			}
		}

		public override string ToString()
		{
			return Key;
		}

		#endregion
	}
}
