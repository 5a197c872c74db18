/*
 * Configuration section describing one named cache: its location, lifecycle mode, expiration time,
 * item limit, cleanup percentage and how often to check for cleanup. GetCacheSettings loads a
 * section by name from the application configuration. ToDictionary flattens every declared
 * property into name and string pairs, which ActivityParametersData.Dump attaches to its report.
 * Values set in the constructor hold until configuration values replace them.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Cache
{

    /// <summary>
    /// This class is a basic class to represent the configuration file.
    /// More information at: http://www.codeproject.com/KB/dotnet/ConfiguringC_.aspx?display=Print .
    /// </summary>
    [DataContract]
    public class CacheSettingsSection : ConfigurationSection
    {
        public static CacheSettingsSection GetCacheSettings(string cacheName)
        {
            // Returns null when no section of that name exists. The cast throws
            // InvalidCastException if the named section has a different type.
            return (CacheSettingsSection)ConfigurationManager.GetSection(cacheName);
        }

        public Dictionary<string, string> ToDictionary()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (ConfigurationProperty prop in Properties)
            {
                // Each value is turned into text with ToString, so enum properties appear by name,
                // for example Local.
                dict.Add(prop.Name, this[prop].ToString());
            }
            return dict;
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public CacheSettingsSection()
        {
            this["cacheLocation"] = CacheLocation.Local;
            //id of the cache section
            this["cacheName"] = string.Empty;
            this["lifecycleMode"] = LifecycleMode.NoExpiration;
            // 0 matches the declared default and the validator minimum; ExpirationTime accepts 0
            // to 3600.
            this["expirationTime"] = 0;
            //maximum number of items in cache
            this["maxItems"] = 0;
            //Percent of items to delete
            this["cleanUpPct"] = 0;
            // 20 matches the declared default; any configured value must lie between 1 and 50000
            // or the validator rejects it.
            this["checkCleanUpInterval"] = 20;
        }

        [DataMember]
        [ConfigurationProperty("cacheLocation", DefaultValue = "Local", IsRequired = true)]
        public CacheLocation CacheLocation
        {
            get { return (CacheLocation)this["cacheLocation"]; }
            set { this["cacheLocation"] = value; }
        }

        [DataMember]
        [ConfigurationProperty("cacheName", IsRequired = true, IsKey = true)]
        public string CacheName
        {
            get { return (string)this["cacheName"]; }
            set { this["cacheName"] = value; }
        }

        [DataMember]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "XML naming rule")]
        [ConfigurationProperty("lifecycleMode", DefaultValue = "NoExpiration", IsRequired = true)]
        public LifecycleMode LifecycleMode
        {
            get { return (LifecycleMode)this["lifecycleMode"]; }
            set { this["lifecycleMode"] = value; }
        }

        [ConfigurationProperty("expirationTime", DefaultValue = "0", IsKey = false, IsRequired = false)]
        [IntegerValidator(ExcludeRange = false, MaxValue = 3600, MinValue = 0)]
        [DataMember]
        public int ExpirationTime
        {
            get { return (int)this["expirationTime"]; }
            set { this["expirationTime"] = value; }
        }

        /// <summary>
        /// The validator accepts 0 to 50000 items.
        /// </summary>
        [DataMember]
        [IntegerValidator(ExcludeRange = false, MaxValue = 50000, MinValue = 0)]
        [ConfigurationProperty("maxItems", DefaultValue = "0", IsKey = false, IsRequired = false)]
        public int MaxItems
        {
            get { return (int)this["maxItems"]; }
            set { this["maxItems"] = value; }
        }

        /// <summary>
        /// Capped at 99 by the validator, so a configured percentage can never be 100.
        /// </summary>
        [DataMember]
        [ConfigurationProperty("cleanUpPct", DefaultValue = "0", IsKey = false, IsRequired = false)]
        [IntegerValidator(ExcludeRange = false, MaxValue = 99, MinValue = 0)]
        public int CleanUpPct
        {
            get { return (int)this["cleanUpPct"]; }
            set { this["cleanUpPct"] = value; }
        }

        [DataMember]
        [ConfigurationProperty("checkCleanUpInterval", DefaultValue = "20", IsKey = false, IsRequired = false)]
        [IntegerValidator(ExcludeRange = false, MaxValue = 50000, MinValue = 1)]
        public int CheckCleanUpInterval
        {
            get { return (int)this["checkCleanUpInterval"]; }
            set { this["checkCleanUpInterval"] = value; }
        }
    }
}
