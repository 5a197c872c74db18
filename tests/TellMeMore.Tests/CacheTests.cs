/*
 * Runs cache and user-state-storage scenarios, each in a new application domain whose
 * configuration declares local activity, localized-string and user-state caches. CacheDomain.Run
 * builds that domain from section declarations and the elements made by Settings. It hands the
 * domain and the job to Domains.RunOnce and returns the bool the job stores through
 * CacheDomain.Result under "result". The managers keep their data per domain, so each job starts
 * from empty caches and sees nothing added by another. The location of the localized-strings cache
 * is the one setting a test can change, which is how the provider error path is reached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.Cache.Content;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.UserStateStorage;
using Selvivik.TellMeMore.UserStateStorage.Content;
using Selvivik.Types;
using TellMeMore.Tests.DataAccessCore;
using Xunit;
using CacheManager = Selvivik.TellMeMore.Cache.Manager;

namespace TellMeMore.Tests.Cache
{
    /// <summary>
    /// The cache managers read their sections from the configuration file and keep their data in
    /// per-domain singletons, so every test runs in a fresh AppDomain whose configuration file
    /// declares the cache sections and the "local" providers.
    /// </summary>
    internal static class CacheDomain
    {
        /// <summary>
        /// Every cache gets the same expiration time of 30 and clean-up interval of 20; only the
        /// name, location and lifecycle vary.
        /// </summary>
        private static string Settings(string name, string location, string lifecycle)
        {
            return "<" + name + " cacheName=\"" + name + "\" cacheLocation=\"" + location + "\" lifecycleMode=\"" + lifecycle +
                   "\" expirationTime=\"30\" checkCleanUpInterval=\"20\"/>";
        }

        public static bool Run(CrossAppDomainDelegate job, string localizedStringsLocation = "Local")
        {
            const string settingsType = "Selvivik.TellMeMore.Cache.CacheSettingsSection, Selvivik.TellMeMore.Cache";
            const string providersType = "Selvivik.TellMeMore.Cache.Provider.Configuration.ProviderSection, Selvivik.TellMeMore.Cache";
            // No database is configured: the appSettings are empty and the connection string is
            // null. Only "local" providers are registered, so a "Distant" location has no provider
            // to use.
            return Domains.RunOnce<bool>(Domains.Create("cache", string.Empty, null,
                "<section name=\"activitiesCache\" type=\"" + settingsType + "\"/>" +
                "<section name=\"localizedStringsCache\" type=\"" + settingsType + "\"/>" +
                "<section name=\"userStateStorage\" type=\"" + settingsType + "\"/>" +
                "<section name=\"CacheProviderBase\" type=\"" + providersType + "\"/>" +
                "<section name=\"UserStateStorageProviderBase\" type=\"" + providersType + "\"/>",
                Settings("activitiesCache", "Local", "NoExpiration") +
                Settings("localizedStringsCache", localizedStringsLocation, "TimeExpiration") +
                Settings("userStateStorage", "Local", "TimeExpiration") +
                "<CacheProviderBase><providers defaultProvider=\"local\">" +
                "<add name=\"local\" type=\"Selvivik.TellMeMore.Cache.Access.Local, Selvivik.TellMeMore.Cache\"/></providers></CacheProviderBase>" +
                "<UserStateStorageProviderBase><providers defaultProvider=\"local\">" +
                "<add name=\"local\" type=\"Selvivik.TellMeMore.UserStateStorage.Access.Local, Selvivik.TellMeMore.UserStateStorage\"/></providers></UserStateStorageProviderBase>"),
                job);
        }

        public static void Result(bool value)
        {
            // Stored as domain data so the value can be read back by the host after the job ends.
            AppDomain.CurrentDomain.SetData("result", value);
        }

        public static SelvivikId Id(int n)
        {
            // Pads the number to five digits, so Id(1) gives "A00001" and Id(7) gives "A00007".
            return new SelvivikId("A" + n.ToString("D5"));
        }
    }

    public class CacheTests
    {
        private static void AddAndGetActivity()
        {
            AIBase activity = new AIBase();
            bool added = CacheManager.Content.Activities.AddActivity(CacheDomain.Id(1), activity);
            // The same instance must come back by reference, and an id that was never added must
            // give null.
            CacheDomain.Result(added
                && ReferenceEquals(activity, CacheManager.Content.Activities.GetActivity(CacheDomain.Id(1)))
                && CacheManager.Content.Activities.GetActivity(CacheDomain.Id(2)) == null);
        }

        [Fact]
        public void LocalCacheReturnsTheAddedActivity()
        {
            Assert.True(CacheDomain.Run(AddAndGetActivity));
        }

        private static void CleanByMaxItemsDropsLeastRecentlyRead()
        {
            for (int i = 1; i <= 5; i++)
            {
                CacheManager.Content.Activities.AddActivity(CacheDomain.Id(i), new AIBase());
            }
            // Reading 1 moves it behind 5; 5 - (4 - 4 * 50%) = 3 entries go: 2, 3 and 4.
            CacheManager.Content.Activities.GetActivity(CacheDomain.Id(1));
            ContentData.CleanByMaxItems(ContentCacheType.Activity, 4, 50);
            // Only ids 1 and 5 should remain; 3 lies between the dropped 2 and 4 and is not
            // checked.
            CacheDomain.Result(CacheManager.Content.Activities.GetActivity(CacheDomain.Id(1)) != null
                && CacheManager.Content.Activities.GetActivity(CacheDomain.Id(5)) != null
                && CacheManager.Content.Activities.GetActivity(CacheDomain.Id(2)) == null
                && CacheManager.Content.Activities.GetActivity(CacheDomain.Id(4)) == null);
        }

        [Fact]
        public void CleanUpByMaxItemsKeepsTheRecentlyReadActivities()
        {
            Assert.True(CacheDomain.Run(CleanByMaxItemsDropsLeastRecentlyRead));
        }

        private static void CleanByExpirationDropsStaleEntries()
        {
            CacheManager.Content.Activities.AddActivity(CacheDomain.Id(1), new AIBase());
            // With an age limit of 30, the entry that was just added is kept.
            ContentData.CleanByExpiration(ContentCacheType.Activity, 30);
            bool keptWhileFresh = CacheManager.Content.Activities.GetActivity(CacheDomain.Id(1)) != null;
            // The pause gives the entry a non-zero age, so the limit of 0 on the next call removes
            // it.
            System.Threading.Thread.Sleep(20);
            ContentData.CleanByExpiration(ContentCacheType.Activity, 0);
            CacheDomain.Result(keptWhileFresh && CacheManager.Content.Activities.GetActivity(CacheDomain.Id(1)) == null);
        }

        [Fact]
        public void CleanUpByExpirationRemovesOnlyExpiredEntries()
        {
            Assert.True(CacheDomain.Run(CleanByExpirationDropsStaleEntries));
        }

        private static void LocalizedStringsFilterLanguages()
        {
            LanguagesCollection languages = new LanguagesCollection();
            languages.Add(new Dictionary<string, string> { { "en", "Hello" }, { "fr", "Bonjour" } });
            languages.Add(new Dictionary<string, string> { { "en", "Bye" } });
            CacheManager.LocalizedStrings.AddLocalizedString(CacheDomain.Id(7), languages);

            LanguagesCollection other = new LanguagesCollection();
            other.Add(new Dictionary<string, string> { { "fr", "Remplacé" } });
            // Adding under an id that already holds strings keeps the first collection, so
            // "Remplacé" must not appear in the result.
            CacheManager.LocalizedStrings.AddLocalizedString(CacheDomain.Id(7), other);

            // Each stored entry is filtered to the requested languages. "de" matches nothing, so
            // the first entry keeps only "fr". The second entry, which is English only, stays as
            // an empty dictionary, so the count is still 2. Asking with an empty language list
            // gives null.
            LanguagesCollection result = CacheManager.LocalizedStrings.GetLocalizedString(CacheDomain.Id(7), new Collection<string> { "fr", "de" });
            CacheDomain.Result(result.Count == 2
                && result[0].Count == 1 && result[0]["fr"] == "Bonjour"
                && result[1].Count == 0
                && CacheManager.LocalizedStrings.GetLocalizedString(CacheDomain.Id(7), new Collection<string>()) == null);
        }

        [Fact]
        public void LocalizedStringsKeepTheFirstEntryAndReturnOnlyRequiredLanguages()
        {
            Assert.True(CacheDomain.Run(LocalizedStringsFilterLanguages));
        }

        private static void MissingProviderFails()
        {
            try
            {
                CacheManager.LocalizedStrings.GetLocalizedString(CacheDomain.Id(7), new Collection<string> { "fr" });
                // Reached only when the call returns instead of throwing.
                CacheDomain.Result(false);
            }
            catch (CacheException)
            {
                CacheDomain.Result(true);
            }
        }

        [Fact]
        public void DistantLocationWithoutDistantProviderRaisesCacheException()
        {
            // "Distant" is passed for the localized-strings location, while only local providers
            // are configured.
            Assert.True(CacheDomain.Run(MissingProviderFails, "Distant"));
        }

        private static void UserStateStorageRoundTrip()
        {
            // The chain short-circuits, so the first failing step leaves ok false without running
            // the rest. Setting "page" twice replaces 1 with 2, and the user then holds the keys
            // page and grid. A second delete of grid returns false. DeleteUserCache then clears
            // the remaining key.
            bool ok = UserStateStorageManager.SetObject("u1", "page", 1)
                && UserStateStorageManager.SetObject("u1", "page", 2)
                && UserStateStorageManager.SetObject("u1", "grid", "g")
                && (int)UserStateStorageManager.GetObject("u1", "page") == 2
                && UserStateStorageManager.GetObject("u1", "none") == null
                && UserStateStorageManager.GetUserKeys("u1").Count == 2
                && UserStateStorageManager.DeleteObject("u1", "grid")
                && !UserStateStorageManager.DeleteObject("u1", "grid")
                && UserStateStorageManager.GetUserKeys("u1").Count == 1
                && UserStateStorageManager.DeleteUserCache("u1")
                && UserStateStorageManager.GetObject("u1", "page") == null;
            CacheDomain.Result(ok);
        }

        [Fact]
        public void UserStateStorageStoresReplacesAndRemovesUserObjects()
        {
            Assert.True(CacheDomain.Run(UserStateStorageRoundTrip));
        }

        private static void UserStateStorageExpires()
        {
            UserStateStorageManager.SetObject("old", "k", 1);
            UserStateStorageManager.SetObject("new", "k", 1);
            // Moved 31 back, one past the limit of 30 passed to CleanByExpiration, while "new"
            // keeps its fresh access time.
            UserDataDictionary.Instance["old"].LastAccess = DateTime.UtcNow.AddMinutes(-31);
            UserData.CleanByExpiration(30);
            CacheDomain.Result(UserStateStorageManager.GetObject("old", "k") == null
                && UserStateStorageManager.GetObject("new", "k") != null);
        }

        [Fact]
        public void UserStateStorageCleanUpRemovesUsersNotAccessedWithinTheExpirationTime()
        {
            Assert.True(CacheDomain.Run(UserStateStorageExpires));
        }
    }
}
