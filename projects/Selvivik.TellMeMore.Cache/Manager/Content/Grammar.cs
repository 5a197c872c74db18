/*
 * Forwards grammar content to the provider selected from the "grammarCache" settings, always
 * scoped by language. Single grammar points, sub points and parts are looked up by SelvivikId, and
 * whole lists of points and sub points are stored and read per language. Parts can be added as a
 * list but are read only one at a time. Each method resolves CurrentProvider inside its try and
 * returns the provider's result. Failures that are not a CacheException are wrapped; for
 * single-item reads the message names the id, and for list adds it names the language.
 */
using System;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Cache.Manager.Content
{
    public sealed class Grammar
    {
        /// <summary>
        /// Holds the last resolved provider, which is returned unchanged when the "grammarCache"
        /// section is absent.
        /// </summary>
        static IContentGrammarCache _provider;

        /// <summary>
        /// Recomputed on every access: Local selects "local" and every other location selects
        /// "distant". The cast to IContentGrammarCache happens inside the caller's try.
        /// </summary>
        internal static IContentGrammarCache CurrentProvider
        {
            get
            {
                CacheSettingsSection settings = CacheSettingsSection.GetCacheSettings("grammarCache");
                if (settings != null)
                {
                    if (settings.CacheLocation == CacheLocation.Local)
                    {
                        _provider = (IContentGrammarCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    }
                    else
                    {
                        _provider = (IContentGrammarCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                    }
                }
                return _provider;
            }
        }

		#region GrammarPoint
		public static GrammarPoint GetGrammarPoint(string language, SelvivikId grammarPointId)
        {
            // Stays null only if the provider returns null; every failure throws instead.
            GrammarPoint result = null;
            try
            {
                result = CurrentProvider.GetGrammarPoint(language, grammarPointId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                // The id text comes from SelvivikId.ToString. A failure for id X gives "...for
                // grammar point X.".
                throw new CacheException("Unexpected Error in the GetGrammarPoint method for grammar point " + grammarPointId.ToString() + ".", e);
            }

            return result;
        }

        public static bool AddGrammarPointList(string language, GrammarList grammarPointList)
        {
            bool result = false;
            try
            {
                result = CurrentProvider.AddGrammarPointList(language, grammarPointList);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the AddGrammarPointList method for language " + language + ".", e);
            }
            
            return result;
        }

        public static GrammarList GetGrammarPointList(string language)
        {
            GrammarList result = null;
            try
            {
                result = CurrentProvider.GetGrammarPointList(language);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Unlike AddGrammarPointList, this message does not include the language.
                throw new CacheException("Unexpected Error in the GetGrammarPointList method.", e);
            }
            
            return result;
        }
		#endregion

		#region GrammarSubPoint
		public static GrammarSubPoint GetGrammarSubPoint(string language, SelvivikId grammarSubPointId)
		{
			GrammarSubPoint result = null;
			try
			{
				// Sub points need both the language and the SelvivikId; the id alone is not passed
				// to the provider.
				result = CurrentProvider.GetGrammarSubPoint(language, grammarSubPointId);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetGrammarSubPoint method for grammar subSubPoint " + grammarSubPointId.ToString() + ".", e);
			}

			return result;
		}

		public static GrammarSubPointList GetGrammarSubPointList(string language)
		{
			GrammarSubPointList result = null;
			try
			{
				result = CurrentProvider.GetGrammarSubPointList(language);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetGrammarSubPointList method.", e);
			}

			return result;
		}

		public static bool AddGrammarSubPointList(string language, GrammarSubPointList grammarSubPointList)
		{
			bool result = false;
			try
			{
				result = CurrentProvider.AddGrammarSubPointList(language, grammarSubPointList);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddGrammarSubPointList method for language " + language + ".", e);
			}

			return result;
		}
		#endregion

		#region GrammarPart
		public static GrammarPart GetGrammarPart(string language, SelvivikId grammarPartId)
		{
			GrammarPart result = null;
			try
			{
				result = CurrentProvider.GetGrammarPart(language, grammarPartId);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetGrammarPart method for grammar part " + grammarPartId.ToString() + ".", e);
			}

			return result;
		}

		/// <summary>
		/// Parts are stored as a whole list per language, but there is no list read here; callers
		/// get parts one at a time through GetGrammarPart.
		/// </summary>
		public static bool AddGrammarPartList(string language, GrammarPartList grammarPartList)
		{
			bool result = false;
			try
			{
				result = CurrentProvider.AddGrammarPartList(language, grammarPartList);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddGrammarPartList method for language " + language + ".", e);
			}

			return result;
		}
		#endregion

		/// <summary>
		/// The private constructor stops instantiation; the class is used only statically.
		/// </summary>
		private Grammar()
		{
		}
	}
}
