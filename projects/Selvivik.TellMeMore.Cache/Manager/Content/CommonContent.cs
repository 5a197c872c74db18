/*
 * Caches shared reference content through the provider selected from the "commonContentCache"
 * settings: single grammar categories fetched by integer id, plus whole collections of grammar
 * categories and grammar point categories. Each add hands a full collection to the provider and
 * returns the provider's boolean. Each get either looks up one entry by id or returns a collection
 * without a key. All methods follow the same error rule: CacheException passes through, and
 * anything else is wrapped with the method name.
 */
using System;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.EditorialContent.Exploitation.Indexing;

namespace Selvivik.TellMeMore.Cache.Manager.Content
{
    public sealed class CommonContent
    {
        /// <summary>
        /// Holds the last resolved provider, which is returned unchanged while the settings section
        /// is missing.
        /// </summary>
        static IContentCommonCache _provider;

        /// <summary>
        /// Reads the settings on every access. Local maps to "local" and every other location maps
        /// to "distant". A provider that does not implement IContentCommonCache fails the cast
        /// inside the caller's try.
        /// </summary>
        internal static IContentCommonCache CurrentProvider
        {
            get
            {
                CacheSettingsSection settings = CacheSettingsSection.GetCacheSettings("commonContentCache");
                if (settings != null)
                {
                    if (settings.CacheLocation == CacheLocation.Local)
                    {
                        _provider = (IContentCommonCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    }
                    else
                    {
                        _provider = (IContentCommonCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                    }
                }
                return _provider;
            }
        }

        /* *** Grammar Categories *** */
        public static GrammarCategory GetGrammarCategory(int grammarCategoryId)
        {
            // Stays null only when the provider returns null; no fallback lookup is made here.
            GrammarCategory result = null;
            try
            {
                result = CurrentProvider.GetGrammarCategory(grammarCategoryId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The int id is concatenated directly. For example, id 7 produces "...for grammar
                // category 7.".
                throw new CacheException("Unexpected Error in the GetGrammarCategory method for grammar category " + grammarCategoryId + ".", e);
            }

            return result;
        }

        public static bool AddGrammarCategories(GrammarCategories cats)
        {
            bool result = false;
            try
            {
                // The whole collection goes to the provider in one call, while reads go by single
                // id through GetGrammarCategory.
                result = CurrentProvider.AddGrammarCategories(cats);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the AddGrammarCategories method.", e);
            }

            return result;
        }

        /* *** Grammar Point Categories *** */

        public static GrammarPointCategories GetGrammarPointCategories()
        {
            // No key is passed, so the result depends only on the chosen provider.
            GrammarPointCategories result = null;
            try
            {
                result = CurrentProvider.GetGrammarPointCategories();
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the GetGrammarPointCategories method.", e);
            }


            return result;
        }

        public static bool AddGrammarPointCategories(GrammarPointCategories cats)
        {
            bool result = false;
            try
            {
                result = CurrentProvider.AddGrammarPointCategories(cats);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the AddGrammarPointCategories method.", e);
            }

            return result;
        }

        /// <summary>
        /// The private constructor stops instantiation; the class is static in use.
        /// </summary>
        private CommonContent()
        {
        }
    }
}
