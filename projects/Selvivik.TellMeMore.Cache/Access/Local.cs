using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Resources.Types;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Service;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.EditorialContent.Exploitation.Indexing;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// This class manages the "Local" way of access to the cache instance depending on the implemented cache provider
    /// </summary>
    public sealed class Local : CacheProviderBase, IActivityParametersCache,
                                                   IContentActivitiesCache,
                                                   IContentCommonCache,
                                                   IContentGlossaryCache,
                                                   IContentGrammarCache,
                                                   IContentCache,
                                                   IDefaultProductCache,
                                                   IFreeModeConfigurationCache,
                                                   ILocalizedStringsCache,
                                                   IResourceCache,
                                                   ISequencesCache
    {
        #region Public and Internal Members

        #region IActivityParametersCache Members

        /// <summary>
        /// Add activity parameters to the cache
        /// </summary>
        /// <param name="workingSessionId">Working session id</param>
        /// <param name="parameters">Activity parameters</param>
        /// <returns>Is the operation successful</returns>
        bool IActivityParametersCache.AddActivityParameters(string workingSessionId,
                                                            Types.ActivityParameters parameters)
        {
            // This stays false only if the provider returns false. On any exception the method
            // throws, so it never reaches the return.
            bool receptionOuput = false;
        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The provider call is the only statement inside the try block. Both catch clauses
                // rethrow, so the method returns only when the call completes.
                receptionOuput = CacheAccessFactory().AddActivityParameters(workingSessionId, parameters);   
            }
            catch (CacheProviderException cacheProviderException)
            {
                // Only CacheProviderException gets this message. Any other exception type,
                // including a FaultException from the service layer, falls through to the general
                // handler below.
                throw new CacheException("Error in the Local access of IActivityParametersCache.AddActivityParameters.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                // Every other exception is rethrown as a CacheException, so callers see only
                // CacheException from this method, with the original kept as the inner exception.
                throw new CacheException("Unexpected Exception in the Local part of IActivityParametersCache.AddActivityParameters.", exception);
            }
            // The value is whatever the provider returned. The method adds no check of its own.
            return receptionOuput;
        }

        /// <summary>
        /// Get an activity parameters from the cache
        /// </summary>
        /// <param name="workingSessionId">Working session id</param>
        /// <returns>The activity parameters</returns>
        Types.ActivityParameters IActivityParametersCache.GetActivityParameters(string workingSessionId)
        {
            // The provider's result is passed back unchanged, so a null from the provider reaches
            // the caller as null.
            Types.ActivityParameters parameters = null;

            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The working session id is passed through as given, with no check for null or
                // empty in this layer.
                parameters = CacheAccessFactory().GetActivityParameters(workingSessionId);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IActivityParametersCache.GetActivityParameters.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IActivityParametersCache.GetActivityParameters.", exception);
            }
            // null here means the provider returned null. Provider errors throw and never reach
            // this line.
            return parameters;
        }
        
        /// <summary>
        /// Reset the last access time for the parameter with the key provided
        /// </summary>
        /// <param name="workingSessionId">Working session id</param>
        void IActivityParametersCache.KeepActivityParametersAlive(string workingSessionId)
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // Nothing is returned. Success is shown only by the absence of an exception.
                CacheAccessFactory().KeepActivityParametersAlive(workingSessionId);
            }
            catch (CacheProviderException cacheProviderException)
            {
                // This is the same two-level wrapping as AddActivityParameters: provider errors
                // get this message, and everything else gets the "Unexpected" one.
                throw new CacheException("Error in the Local access of IActivityParametersCache.KeepActivityParametersAlive.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IActivityParametersCache.KeepActivityParametersAlive.", exception);
            }
        }

        /// <summary>
        /// Reset the activity parameters cache
        /// </summary>
        void IActivityParametersCache.ResetActivityParametersCache()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The reset is delegated in full to the provider. This layer keeps nothing that
                // would also need clearing.
                CacheAccessFactory().ResetActivityParametersCache();
            }
            catch (FaultException faultException)
            {
                // This method catches FaultException rather than CacheProviderException. A
                // CacheProviderException therefore lands in the general handler with the
                // "Unexpected" message, but it is still a CacheException.
                throw new CacheException("Error in the Local access of IActivityParametersCache.ResetActivityParametersCache.", faultException);
            }
            catch (Exception exception)
            {
                // Every failure, including the CacheException from CacheAccessFactory, is wrapped
                // here.
                throw new CacheException("Unexpected Exception in the Local part of IActivityParametersCache.ResetActivityParametersCache.", exception);
            }
        }

        /// <summary>
        /// Dump the content of the activity parameters cache
        /// </summary>
        Collection<CacheDump> IActivityParametersCache.DumpActivityParameters()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The dump collection comes straight from the provider and is not copied or
                // filtered here.
                return CacheAccessFactory().DumpActivityParameters();
            }
            catch (FaultException faultException)
            {
                // Only FaultException is separated out here. Every other type still ends up as a
                // CacheException through the next handler.
                throw new CacheException("Error in the Local access of IActivityParametersCache.DumpActivityParameters.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IActivityParametersCache.DumpActivityParameters.", exception);
            }
        }

        #endregion

        #region IContentActivitiesCache Members

        /// <summary>
        /// Add an activity to the cache
        /// </summary>
        /// <param name="activityId">Activity id</param>
        /// <param name="activity">Activity</param>
        /// <returns>Is the operation successful</returns>
        bool IContentActivitiesCache.AddActivity(SelvivikId activityId, AIBase activity)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The SelvivikId is turned into a string key with ToString, so Add and Get must
                // format the id the same way to meet in the cache. A null activityId throws
                // NullReferenceException here, and that is rethrown as a CacheException.
                return CacheAccessFactory().AddActivity(activityId.ToString(), activity);
            }
            catch (FaultException faultException)
            {
                // The inner exception is kept so the provider's or service's detail survives the
                // wrapping.
                throw new CacheException("Error in the Local access of IContentActivitiesCache.AddActivity.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentActivitiesCache.AddActivity.", exception);
            }
        }

        /// <summary>
        /// Get an activity from the cache
        /// </summary>
        /// <param name="activityId">Activity id</param>
        /// <returns>The Activity</returns>
        AIBase IContentActivitiesCache.GetActivity(SelvivikId activityId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The key is built the same way as in AddActivity. The two must stay in step or
                // lookups will miss.
                return CacheAccessFactory().GetActivity(activityId.ToString());
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentActivitiesCache.GetActivity.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentActivitiesCache.GetActivity.", exception);
            }
        }
        
        /// <summary>
        /// Add a Cultural Themes to the cache
        /// </summary>
        /// <param name="culturalThemes">Cultural Themes</param>
        /// <param name="languageId">LanguageId</param>
        /// <returns>Is the operation successful</returns>
        bool IContentActivitiesCache.AddCulturalThemes(string languageId, CulturalThemes culturalThemes)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The language id is the key as given, so one cultural themes object is stored per
                // language id string.
                return CacheAccessFactory().AddCulturalThemes(languageId, culturalThemes);
            }
            catch (FaultException faultException)
            {
                // The message names a different method than the one running, so the inner
                // exception and the stack trace are the reliable way to locate the failure.
                throw new CacheException("Error in the Local access of IContentActivitiesCache.GetActivity.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentActivitiesCache.AddCulturalThemes.", exception);
            }
        }

        /// <summary>
        /// Get a Cultural Themes from the cache
        /// </summary>
        /// <param name="languageId">Filter</param>
        /// <returns>The Cultural Themes</returns>
        CulturalThemes IContentActivitiesCache.GetCulturalThemes(string languageId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The lookup uses the same raw language id string as AddCulturalThemes, so the
                // exact text must match.
                return CacheAccessFactory().GetCulturalThemes(languageId);
            }
            catch (FaultException faultException)
            {
                // As in AddCulturalThemes, the inner exception identifies the real failing call.
                throw new CacheException("Error in the Local access of IContentActivitiesCache.GetActivity.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentActivitiesCache.GetCulturalThemes.", exception);
            }
        }

        #endregion

        #region IContentCommonCache Members

        /// <summary>
        /// Add a grammar categories to the cache
        /// </summary>
        /// <param name="cats">Grammar categories</param>
        /// <returns>Is the operation successful</returns>
        bool IContentCommonCache.AddGrammarCategories(GrammarCategories cats)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The categories are stored as one object with no key argument, so every call
                // targets the same entry.
                return CacheAccessFactory().AddGrammarCategories(cats);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentCommonCache.AddGrammarCategories.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentCommonCache.AddGrammarCategories.", exception);
            }
        }

        /// <summary>
        /// Get a grammar category from the cache
        /// </summary>
        /// <param name="grammarCategoryId">Grammar category id</param>
        /// <returns>The grammar category</returns>
        GrammarCategory IContentCommonCache.GetGrammarCategory(int grammarCategoryId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The lookup uses an int id, unlike the string keys used for activities and
                // grammar points.
                return CacheAccessFactory().GetGrammarCategory(grammarCategoryId);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentCommonCache.GetGrammarCategory.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentCommonCache.GetGrammarCategory.", exception);
            }
        }
      
        /// <summary>
        /// Add grammar point categories to the cache
        /// </summary>
        /// <param name="cats">Grammar point categories</param>
        /// <returns>Is the operation successful</returns>
        bool IContentCommonCache.AddGrammarPointCategories(GrammarPointCategories cats)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This is a single unkeyed entry, like the grammar categories.
                return CacheAccessFactory().AddGrammarPointCategories(cats);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentCommonCache.AddGrammarPointCategories.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentCommonCache.AddGrammarPointCategories.", exception);
            }
        }

        /// <summary>
        /// Get the grammar point categories from the cache
        /// </summary>
        /// <returns>The grammar point categories</returns>
        GrammarPointCategories IContentCommonCache.GetGrammarPointCategories()
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // No argument is needed because the point categories are held as one collection.
                return CacheAccessFactory().GetGrammarPointCategories();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentCommonCache.GetGrammarPointCategories.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentCommonCache.GetGrammarPointCategories.", exception);
            }
        }

        #endregion

        #region IContentGlossaryCache Members

        /// <summary>
        /// Add a sound to the cache
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="sound">Sound</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGlossaryCache.AddSound(string language, Sound sound)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The sound is stored under its language. Any id inside the Sound object is
                // resolved by the provider.
                return CacheAccessFactory().AddSound(language, sound);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.AddSound.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.AddSound.", exception);
            }
        }

        /// <summary>
        /// Get a sound from the cache
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="soundId">Sound Id</param>
        /// <returns>The sound</returns>
        Sound IContentGlossaryCache.GetSound(string language, int soundId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The lookup key is language plus the numeric sound id.
                return CacheAccessFactory().GetSound(language, soundId);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.GetSound.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.GetSound.", exception);
            }
        }
        
        /// <summary>
        /// Add a Translation to the cache
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="translation">Translation</param>
        /// <param name="nfId">Neutral form id</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGlossaryCache.AddTranslation(string language, TranslationDictionary translation, int nfId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The translation is keyed by language and neutral form id, and is read back by
                // GetTranslation using translationId.
                return CacheAccessFactory().AddTranslation(language, translation, nfId);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.AddTranslation.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.AddTranslation.", exception);
            }
        }

        /// <summary>
        /// Get a translation from the cache
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="translationId">Translation Id</param>
        /// <returns>The translation</returns>
        TranslationDictionary IContentGlossaryCache.GetTranslation(string language, int translationId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // translationId is passed unchanged. It has to match the nfId given to
                // AddTranslation for the same entry.
                return CacheAccessFactory().GetTranslation(language, translationId);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.GetTranslation.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.GetTranslation.", exception);
            }
        }
        
        /// <summary>
        /// Add a NfList to the cache
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="nfList">NfList</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGlossaryCache.AddNeutralFormList(string language, NeutralFormList nfList)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The neutral form list is stored per language. Both GetNeutralForm and
                // GetNeutralFormBySoundId read from what is stored for that language.
                return CacheAccessFactory().AddNeutralFormList(language, nfList);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.AddNeutralFormList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.AddNeutralFormList.", exception);
            }
        }
        
        /// <summary>
        /// Get a neutral form from the cache
        /// </summary>
        /// <returns>The neutral form</returns>
        NeutralForm IContentGlossaryCache.GetNeutralForm(string language, int nfId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The lookup is by language and neutral form id.
                return CacheAccessFactory().GetNeutralForm(language, nfId);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.GetNeutralForm.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.GetNeutralForm.", exception);
            }
        }

        /// <summary>
        /// Get a neutral form from the cache by its sound id
        /// </summary>
        /// <returns>The neutral form</returns>
        NeutralForm IContentGlossaryCache.GetNeutralFormBySoundId(string language, int soundId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This is a second lookup path into the same language data, keyed by sound id
                // instead of neutral form id.
                return CacheAccessFactory().GetNeutralFormBySoundId(language, soundId);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.GetNeutralFormBySoundId.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.GetNeutralFormBySoundId.", exception);
            }
        }

        /// <summary>
        /// Add an NeutralFormListSortedByLetter to the cache
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="nfList">Neutral forms sorted by letter</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGlossaryCache.AddSortedNFByLetter(string language, SortedNFByLetter nfList)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The letter-sorted list is stored per language, apart from the level-sorted list.
                return CacheAccessFactory().AddSortedNFByLetter(language, nfList);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.AddSortedNFByLetter.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.AddSortedNFByLetter.", exception);
            }
        }

        /// <summary>
        /// Get an NeutralFormListSortedByLetter from the cache
        /// </summary>
        /// <returns>The neutral forms sorted by letter</returns>
        SortedNFByLetter IContentGlossaryCache.GetSortedNFByLetter(string language)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This returns the object stored for the language by AddSortedNFByLetter.
                return CacheAccessFactory().GetSortedNFByLetter(language);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.GetSortedNFByLetter.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.GetSortedNFByLetter.", exception);
            }
        }

        /// <summary>
        /// Add an NeutralFormListSortedByLevel to the cache
        /// </summary>
        /// <param name="language">Language</param>
        /// <param name="nfList">Neutral forms sorted by level</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGlossaryCache.AddSortedNFByLevel(string language, SortedNFByLevel nfList)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The level-sorted list has its own entry per language.
                return CacheAccessFactory().AddSortedNFByLevel(language, nfList);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.AddSortedNFByLevel.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.AddSortedNFByLevel.", exception);
            }
        }

        /// <summary>
        /// Get an NeutralFormListSortedByLevel from the cache
        /// </summary>
        /// <returns>The neutral forms sorted by level</returns>
        SortedNFByLevel IContentGlossaryCache.GetSortedNFByLevel(string language)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This returns the object stored for the language by AddSortedNFByLevel.
                return CacheAccessFactory().GetSortedNFByLevel(language);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.GetSortedNFByLevel.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.GetSortedNFByLevel.", exception);
            }
        }
        
        /// <summary>
        /// Add a filtered unit list
        /// </summary>
        /// <param name="filterId">Filter id</param>
        /// <param name="nfList">List of filtered units</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGlossaryCache.AddFilteredNFList(string filterId, Collection<SelvivikId> nfList)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The filter id is the key as given. Each filter id maps to one list of
                // SelvivikIds.
                return CacheAccessFactory().AddFilteredNFList(filterId, nfList);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.AddFilteredNFList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.AddFilteredNFList.", exception);
            }
        }

        /// <summary>
        /// Get a filtered unit list from the cache
        /// </summary>
        /// <param name="filterId">Filter id</param>
        /// <returns>The filtered unit list</returns>
        Collection<SelvivikId> IContentGlossaryCache.GetFilteredNFList(string filterId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The exact filter id string must match the one used in AddFilteredNFList.
                return CacheAccessFactory().GetFilteredNFList(filterId);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGlossaryCache.GetFilteredNFList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGlossaryCache.GetFilteredNFList.", exception);
            }
        }
        
        #endregion

        #region IContentGrammarCache Members

        /// <summary>
        /// Add a grammar point list to the cache
        /// </summary>
        /// <param name="language">Request language Id</param>
        /// <param name="grammarPointList">Grammar point list</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGrammarCache.AddGrammarPointList(string language, GrammarList grammarPointList)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The grammar point list is stored per language. Single points are read back
                // individually through GetGrammarPoint.
                return CacheAccessFactory().AddGrammarPointList(language, grammarPointList);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.AddGrammarPointList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.AddGrammarPointList.", exception);
            }
        }

        /// <summary>
        /// Get a grammar point from the cache
        /// </summary>
        /// <returns>The grammar point</returns>
        GrammarPoint IContentGrammarCache.GetGrammarPoint(string language, SelvivikId grammarPointId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The point id is turned into a string with ToString, so the key format depends on
                // how SelvivikId formats itself. A null id throws and is rethrown as a
                // CacheException.
                return CacheAccessFactory().GetGrammarPoint(language, grammarPointId.ToString());
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.GetGrammarPoint.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.GetGrammarPoint.", exception);
            }
        }

        /// <summary>
        /// Get a grammar point list from the cache
        /// </summary>
        /// <returns>The grammar point list</returns>
        GrammarList IContentGrammarCache.GetGrammarPointList(string language)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This returns the whole list stored for the language.
                return CacheAccessFactory().GetGrammarPointList(language);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.GetGrammarPointList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.GetGrammarPointList.", exception);
            }
        }

        /// <summary>
        /// Add a grammar SubPoint list to the cache
        /// </summary>
        /// <param name="language">Request language Id</param>
        /// <param name="grammarSubPointList">Grammar SubPoint List</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGrammarCache.AddGrammarSubPointList(string language, GrammarSubPointList grammarSubPointList)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The sub point list is stored per language, like the point list.
                return CacheAccessFactory().AddGrammarSubPointList(language, grammarSubPointList);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.AddGrammarSubPointList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.AddGrammarSubPointList.", exception);
            }
        }

        /// <summary>
        /// Get a grammar SubPoint from the cache
        /// </summary>
        /// <returns>The grammar SubPoint</returns>
        GrammarSubPoint IContentGrammarCache.GetGrammarSubPoint(string language, SelvivikId grammarSubPointId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The sub point id becomes a string key through ToString, the same way as
                // GetGrammarPoint.
                return CacheAccessFactory().GetGrammarSubPoint(language, grammarSubPointId.ToString());
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.GetGrammarSubPoint.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.GetGrammarSubPoint.", exception);
            }
        }

        /// <summary>
        /// Get a grammar SubPoint list from the cache
        /// </summary>
        /// <param name="language">Request language Id</param>
        /// <returns>The grammar SubPoint list</returns>
        GrammarSubPointList IContentGrammarCache.GetGrammarSubPointList(string language)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This returns the whole sub point list stored for the language.
                return CacheAccessFactory().GetGrammarSubPointList(language);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.GetGrammarSubPointList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.GetGrammarSubPointList.", exception);
            }
        }

        /// <summary>
        /// Add a grammar Part list to the cache
        /// </summary>
        /// <param name="language">Request language Id</param>
        /// <param name="grammarPartList">Grammar Part List</param>
        /// <returns>Is the operation successful</returns>
        bool IContentGrammarCache.AddGrammarPartList(string language, GrammarPartList grammarPartList)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The part list is stored per language.
                return CacheAccessFactory().AddGrammarPartList(language, grammarPartList);
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.AddGrammarPartList.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.AddGrammarPartList.", exception);
            }
        }

        /// <summary>
        /// Get a grammar Part from the cache
        /// </summary>
        /// <param name="language">Request language Id</param>
        /// <param name="grammarPartId">Grammar part id</param>
        /// <returns>The grammar Part</returns>
        GrammarPart IContentGrammarCache.GetGrammarPart(string language, SelvivikId grammarPartId)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The part id becomes a string key through ToString. A null id surfaces as a
                // CacheException.
                return CacheAccessFactory().GetGrammarPart(language, grammarPartId.ToString());
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentGrammarCache.GetGrammarPart.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentGrammarCache.GetGrammarPart.", exception);
            }
        }

        #endregion

        #region IContentCache Members

        /// <summary>
        /// Dump the content of the content cache
        /// </summary>
        Collection<CacheDump> IContentCache.DumpContent()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // One dump covers the editorial content area as the provider defines it.
                return CacheAccessFactory().DumpContent();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IContentCache.DumpContent.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IContentCache.DumpContent.", exception);
            }
        }

        #endregion

        #region IDefaultProductCache Members

        /// <summary>
        /// Add the default product to the cache
        /// </summary>
        /// <param name="product">The product to add</param>
        /// <returns>true: Product added</returns>
        /// <returns>false: Product not added</returns>
        /// <exception cref="CacheException">When CacheAccessFactory fails</exception>
        /// <exception cref="CacheException">When AddProduct fails</exception>
        bool IDefaultProductCache.AddDefaultProduct(ProductSettingsData product)
        {
            // This stays false unless the provider reports success. Exceptions throw rather than
            // return false.
            bool receptionOuput = false;
        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // There is no key, so the default product is a single entry.
                receptionOuput = CacheAccessFactory().AddDefaultProduct(product);   
            }
            catch (CacheProviderException cacheProviderException)
            {
                // Only CacheProviderException gets the "Error" message. Everything else, including
                // failures from CacheAccessFactory, gets the "Unexpected" one.
                throw new CacheException("Error in the Local access of IDefaultProductCache.AddDefaultProduct.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.AddDefaultProduct.", exception);
            }
            return receptionOuput;
        }

        /// <summary>
        /// Add the default product documentation to the cache
        /// </summary>
        /// <param name="document">The product documentation to add</param>
        /// <returns>true: Product documentation added</returns>
        /// <returns>false: Product documentation not added</returns>
        /// <exception cref="CacheException">When CacheAccessFactory fails</exception>
        /// <exception cref="CacheException">When AddProductDocumentation fails</exception>
        bool IDefaultProductCache.AddDefaultProductDocumentation(ProductDocumentationDictionary document)
        {
            // As in AddDefaultProduct, false can come only from the provider's own result.
            bool receptionOuput = false;
        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The documentation is held separately from the product settings and has its own
                // reset and dump.
                receptionOuput = CacheAccessFactory().AddDefaultProductDocumentation(document);   
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IDefaultProductCache.AddDefaultProductdocumentation.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.AddDefaultProductdocumentation.", exception);
            }
            return receptionOuput;
        }

        /// <summary>
        /// Get the default product from the cache
        /// </summary>
        /// <param name="requiredLanguages">Required languages</param>
        /// <returns>The product</returns>
        /// <exception cref="CacheException">When CacheAccessFactory fails</exception>
        /// <exception cref="CacheException">When GetProduct fails</exception>
        ProductSettingsData IDefaultProductCache.GetDefaultProduct(Collection<string> requiredLanguages)
        {
            // This null is returned only if the provider itself returns null.
            ProductSettingsData defaultProduct = null;
        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // requiredLanguages is passed through unchanged. Any filtering by language is done
                // by the provider.
                defaultProduct = CacheAccessFactory().GetDefaultProduct(requiredLanguages);   
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IDefaultProductCache.GetDefaultProduct.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.GetDefaultProduct.", exception);
            }
            return defaultProduct;
        }

        /// <summary>
        /// Get the default product documentation from the cache
        /// </summary>
        /// <returns>The product documentation</returns>
        /// <exception cref="CacheException">When CacheAccessFactory fails</exception>
        /// <exception cref="CacheException">When GetProductDocumentation fails</exception>
        ProductDocumentationDictionary IDefaultProductCache.GetDefaultProductDocumentation()
        {
            // This null is returned only if the provider itself returns null.
            ProductDocumentationDictionary defaultProductDocumentation = null;
        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // There is no language argument, unlike GetDefaultProduct.
                defaultProductDocumentation = CacheAccessFactory().GetDefaultProductDocumentation();   
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IDefaultProductCache.GetDefaultProductDocumentation.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                // The inner exception identifies the actual call, whatever the message text says.
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.GetDefaultProduct.", exception);
            }
            return defaultProductDocumentation;
        }

        /// <summary>
        /// Reset the default product cache
        /// </summary>
        /// <exception cref="CacheException">When CacheAccessFactory fails</exception>
        /// <exception cref="CacheException">When ResetProductCache fails</exception>
        void IDefaultProductCache.ResetDefaultProductCache()
        {        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This clears only the product settings entry. The documentation has its own reset
                // below.
                CacheAccessFactory().ResetDefaultProductCache();   
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IDefaultProductCache.ResetDefaultProductCache.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.ResetDefaultProductCache.", exception);
            }
        }

        /// <summary>
        /// Reset the default product documentation cache
        /// </summary>
        /// <exception cref="CacheException">When CacheAccessFactory fails</exception>
        /// <exception cref="CacheException">When ResetProductCache fails</exception>
        void IDefaultProductCache.ResetDefaultProductDocumentationCache()
        {        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This clears only the documentation entry and leaves the product settings in
                // place.
                CacheAccessFactory().ResetDefaultProductDocumentationCache();   
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IDefaultProductCache.ResetDefaultProductDocumentationCache.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                // As above, the inner exception carries the real source.
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.ResetDefaultProductCache.", exception);
            }
        }

        /// <summary>
        /// Dump the content of the default product cache
        /// </summary>
        Collection<CacheDump> IDefaultProductCache.DumpDefaultProduct()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The dump collection is returned exactly as the provider builds it.
                return CacheAccessFactory().DumpDefaultProduct();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IDefaultProductCache.DumpDefaultProduct.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.DumpDefaultProduct.", exception);
            }
        }

        /// <summary>
        /// Dump the content of the product documentation cache
        /// </summary>
        Collection<CacheDump> IDefaultProductCache.DumpDefaultProductDocumentation()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The documentation dump is separate from the product dump.
                return CacheAccessFactory().DumpDefaultProductDocumentation();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IDefaultProductCache.DumpDefaultProductDocumentation.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IDefaultProductCache.DumpDefaultProductDocumentation.", exception);
            }
        }

        #endregion

        #region IFreeModeConfigurationCache Members

        /// <summary>
        /// Add a free mode configuration to the cache
        /// </summary>
        /// <param name="productId">Product id</param>
        /// <param name="configuration">Free mode configuration</param>
        /// <returns>Is the operation successful</returns>
        bool IFreeModeConfigurationCache.AddFreeModeConfiguration(string productId, FreeModeConfiguration configuration)
        {
            // This stays false unless the provider reports success.
            bool receptionOuput = false;
        
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The configuration is keyed by product id, so there is one configuration per
                // product id string.
                receptionOuput = CacheAccessFactory().AddFreeModeConfiguration(productId, configuration);   
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IFreeModeConfigurationCache.AddFreeModeConfiguration.", cacheProviderException);   
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IFreeModeConfigurationCache.AddFreeModeConfiguration.", exception);
            }
            return receptionOuput;
        }

        /// <summary>
        /// Get a free mode configuration from the cache
        /// </summary>
        /// <param name="productId">Product id</param>
        /// <returns>The free mode configuration</returns>
        FreeModeConfiguration IFreeModeConfigurationCache.GetFreeModeConfiguration(string productId)
        {
            // This null is returned only if the provider returns null for this product id.
            FreeModeConfiguration parameters = null;

            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The product id must match the string used in AddFreeModeConfiguration.
                parameters = CacheAccessFactory().GetFreeModeConfiguration(productId);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IFreeModeConfigurationCache.GetFreeModeConfiguration.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IFreeModeConfigurationCache.GetFreeModeConfiguration.", exception);
            }
            return parameters;
        }
        
        /// <summary>
        /// Reset the free mode configuration cache
        /// </summary>
        void IFreeModeConfigurationCache.ResetFreeModeConfigurationCache()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The whole free mode configuration area is cleared for all product ids.
                CacheAccessFactory().ResetFreeModeConfigurationCache();
            }
            catch (FaultException faultException)
            {
                // Only FaultException is separated out. Every other type goes through the general
                // handler.
                throw new CacheException("Error in the Local access of IFreeModeConfigurationCache.ResetFreeModeConfigurationCache.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IFreeModeConfigurationCache.ResetFreeModeConfigurationCache.", exception);
            }
        }

        /// <summary>
        /// Dump the content of the free mode configuration cache
        /// </summary>
        Collection<CacheDump> IFreeModeConfigurationCache.DumpFreeModeConfiguration()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The result is passed back unchanged.
                return CacheAccessFactory().DumpFreeModeConfiguration();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IFreeModeConfigurationCache.DumpFreeModeConfiguration.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IFreeModeConfigurationCache.DumpFreeModeConfiguration.", exception);
            }
        }

        #endregion

        #region ILocalizedStringsCache Members

        /// <summary>
        /// Add a localized string to the cache
        /// </summary>
        /// <param name="localizedStringId">The Id of the localized string to add</param>
        /// <param name="languages">The list of Language/Value pair representing the localized string</param>
        /// <returns>true: Had the localized string been added?</returns>
        bool ILocalizedStringsCache.AddLocalizedString(SelvivikId localizedStringId, LanguagesCollection languages)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The SelvivikId becomes a string key through ToString, matching the formatting
                // used in GetLocalizedString.
                return CacheAccessFactory().AddLocalizedString(localizedStringId.ToString(), languages);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of ILocalizedStringsCache.AddLocalizedString.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ILocalizedStringsCache.AddLocalizedString.", exception);
            }
        }


        /// <summary>
        /// Get a localized string from the cache
        /// </summary>
        /// <param name="localizedStringId">The Id of the localized string to get</param>
        /// <param name="requiredLanguages">List of required languages</param>
        /// <returns>The LocalizedString corresponding to the Id</returns>
        LanguagesCollection ILocalizedStringsCache.GetLocalizedString(SelvivikId localizedStringId, Collection<String> requiredLanguages)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // requiredLanguages is passed on, so the collection returned may hold only the
                // languages the provider selects for it.
                return CacheAccessFactory().GetLocalizedString(localizedStringId.ToString(), requiredLanguages);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of ILocalizedStringsCache.GetLocalizedString.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ILocalizedStringsCache.GetLocalizedString.", exception);
            }
        }

        /// <summary>
        ///  Reset the whole localized strings cache
        /// </summary>
        void ILocalizedStringsCache.ResetLocalizedStringsCache()
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This clears every localized string, not a single id.
                CacheAccessFactory().ResetLocalizedStringsCache();
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of ILocalizedStringsCache.ResetLocalizedStringsCache.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ILocalizedStringsCache.ResetLocalizedStringsCache.", exception);
            }
        }

        /// <summary>
        ///  Dump the content of the localized strings cache
        /// </summary>
        Collection<CacheDump> ILocalizedStringsCache.DumpLocalizedStrings()
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The dump collection is returned exactly as the provider builds it.
                return CacheAccessFactory().DumpLocalizedStrings();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of ILocalizedStringsCache.DumpLocalizedStrings.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ILocalizedStringsCache.DumpLocalizedStrings.", exception);
            }
        }
        #endregion

        #region IResourceCache Members



        /// <summary>
        /// Verify if a resource exists in the cache
        /// </summary>
        /// <returns>Does the resource exists in the cache</returns>
        bool IResourceCache.ResourceExists(string languageId, string customerName, string resourceName)
        {
            // This stays false only if the provider reports that the resource is absent. Errors
            // throw instead of returning false.
            bool resourceExists = false;

            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The key is made of three parts: language, customer and resource name. All three
                // must match what was stored.
                resourceExists = CacheAccessFactory().ResourceExists(languageId, customerName, resourceName);
            }
            catch (CacheProviderException cacheProviderException)
            {
                // The message uses the name "HasResource" for the method ResourceExists.
                throw new CacheException("Error in the Local access of IResourceCache.HasResource", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.HasResource", exception);
            }

            // The provider's answer is returned unchanged.
            return resourceExists;

        }

        /// <summary>
        /// Add a collection of resources in the cache for a specified language for a specified customer name
        /// </summary>
        void IResourceCache.AddResources(string customerName, ResourceElementCollection collection)
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The language travels inside the collection rather than as an argument, and the
                // customer name scopes the stored resources.
                CacheAccessFactory().AddResources(customerName, collection);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.AddResources", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.AddResources", exception);
            }
        }

        /// <summary>
        /// Retrieve a resource stored in the cache
        /// </summary>
        /// <returns>A string representing the resource</returns>
        string IResourceCache.GetResource(string languageId, string customerName, string resourceName)
        {
            // This null is returned only if the provider returns null for the three-part key.
            string resource = null;

            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This uses the same three-part key as ResourceExists.
                resource = CacheAccessFactory().GetResource(languageId, customerName, resourceName);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.GetResource", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.GetResource", exception);
            }

            // The provider's value is returned unchanged.
            return resource;
        }

        /// <summary>
        /// Retrieve a resource name stored in the cache given a resourceId
        /// </summary>
        /// <returns>A string representing the resource</returns>
        string IResourceCache.GetResourceName(int resourceId)
        {
            // This null is returned only if the provider has no name for the id.
            string resourceName = null;

            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This lookup uses the numeric id table that AddResourceIds fills.
                resourceName = CacheAccessFactory().GetResourceName(resourceId);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.GetResourceName", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.GetResourceName", exception);
            }

            // The provider's value is returned unchanged.
            return resourceName;
        }

        /// <summary>
        /// Add fallback languages to the cache
        /// </summary>
        /// <param name="languages">Fallback languages by language id</param>
        void IResourceCache.AddFallbackLanguages(Dictionary<string, Collection<string>> languages)
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The whole dictionary, mapping each language id to its fallback ids, is handed
                // over in one call.
                CacheAccessFactory().AddFallbackLanguages(languages);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.AddFallbackLanguages", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.AddFallbackLanguages", exception);
            }
        }

        /// <summary>
        /// Retrieve the language files to be used when the specified language resources are not found.
        /// </summary>
        /// <returns>A collection of language files ids</returns>
        [SuppressMessage("Microsoft.Design",
                         "CA1006:DoNotNestGenericTypesInMemberSignatures",
                         Justification = "Design choice for the cache to use Generic types in member signature")]
        Collection<string> IResourceCache.GetFallbackLanguage(string languageId)
        {
            // This null is returned only if the provider returns null for the language.
            Collection<string> fallbackId = null;

            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The fallback ids for one language come from the dictionary that
                // AddFallbackLanguages stored.
                fallbackId = CacheAccessFactory().GetFallbackLanguage(languageId);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.GetFallbackLanguage", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.GetFallbackLanguage", exception);
            }

            // The provider's collection is returned unchanged.
            return fallbackId;
        }

        /// <summary>
        /// Add an item to the ResourceId cache
        /// </summary>
        [SuppressMessage("Microsoft.Design",
                         "CA1002:DoNotExposeGenericLists",
                         Justification = "Design choice for the cache to use List only with a Deserialize Class")]
        void IResourceCache.AddResourceIds(List<ResourceElement> collection)
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The element list feeds the id-to-name lookups used by GetResourceName.
                CacheAccessFactory().AddResourceIds(collection);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.AddResourceIds", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.AddResourceIds", exception);
            }
        }

        /// <summary>
        /// Retrieve a dictionary of fallback languages stored in the cache
        /// </summary>
        /// <returns>A dictionary containing all of the supported fallback languages</returns>
        [SuppressMessage("Microsoft.Design",
                         "CA1006:DoNotNestGenericTypesInMemberSignatures",
                         Justification = "Design choice for the cache to use Generic types in member signature")]
        Dictionary<string, Collection<string>> IResourceCache.GetFallbackLanguages()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This returns the full fallback dictionary. GetFallbackLanguage returns a single
                // entry of it.
                return CacheAccessFactory().GetFallbackLanguages();
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.GetFallbackLanguages", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.GetFallbackLanguages", exception);
            }
        }

        /// <summary>
        /// Verify if fallback language cache was built
        /// </summary>
        /// <returns>Was the fallback language cache built</returns>
        bool IResourceCache.FallbackLanguageCacheBuilt()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // Callers can check this before AddFallbackLanguages to avoid rebuilding the data.
                return CacheAccessFactory().FallbackLanguageCacheBuilt();
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.FallbackCacheExists", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.FallbackCacheExists", exception);
            }
        }

        /// <summary>
        /// Verify if a Resource Id cache was built
        /// </summary>
        bool IResourceCache.ResourceIdsCacheBuilt()
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This reports whether the id table that AddResourceIds fills is present.
                return CacheAccessFactory().ResourceIdsCacheBuilt();
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.ResourceIdsCacheExists", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.ResourceIdsCacheExists", exception);
            }
        }

        /// <summary>
        /// Verify if resource cache was built
        /// </summary>
        /// <returns>Was the resource cache built</returns>
        bool IResourceCache.ResourceCacheBuilt(string languageId, string customerName)
        {
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The check is scoped to one language and customer pair.
                return CacheAccessFactory().ResourceCacheBuilt(languageId, customerName);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.ResourcesCacheExists", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.ResourcesCacheExists", exception);
            }
        }

        #region Reset methods

        /// <summary>
        /// Reset the resource cache
        /// </summary>
        void IResourceCache.ResetResourceCache()
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This clears the resource entries. The fallback languages have their own reset
                // below.
                CacheAccessFactory().ResetResourceCache();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.ResetResourceCache.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.ResetResourceCache.", exception);
            }
        }

        /// <summary>
        /// Reset the fallback language cache.
        /// </summary>
        [SuppressMessage("Microsoft.Design",
                         "CA1006:DoNotNestGenericTypesInMemberSignatures",
                         Justification = "Design choice for the cache to use Generic types in member signature")]
        void IResourceCache.ResetFallbackLanguageCache()
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // This clears only the fallback language data.
                CacheAccessFactory().ResetFallbackLanguageCache();
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of IResourceCache.ResetFallbackLanguageCache.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of IResourceCache.ResetFallbackLanguageCache.", exception);
            }
        }

        #endregion

        #endregion

        #region ISequencesCache Members

        /// <summary>
        /// Add a sequence to the cache
        /// </summary>
        /// <param name="sequenceId">Sequence id</param>
        /// <param name="cells">Cells of the sequence</param>
        /// <returns>Is the operation successful</returns>
        bool ISequencesCache.AddSequence(SelvivikId sequenceId, Collection<Cell> cells)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The sequence id is passed to the provider as a SelvivikId, not converted to a
                // string as the activity ids are.
                return CacheAccessFactory().AddSequence(sequenceId, cells);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of ISequencessCache.AddSequence.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ISequencessCache.AddSequence.", exception);
            }
        }
        
        /// <summary>
        /// Get a sequence from the cache
        /// </summary>
        /// <param name="sequenceId">Sequence id</param>
        /// <param name="requiredLanguages">List of required languages</param>
        /// <returns>The cells of the sequence</returns>
        Collection<Cell> ISequencesCache.GetCellsOfSequence(SelvivikId sequenceId, Collection<string> requiredLanguages)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // requiredLanguages is passed on so the provider can pick the languages for the
                // cells.
                return CacheAccessFactory().GetCellsOfSequence(sequenceId, requiredLanguages);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of ISequencessCache.GetCellsOfSequence.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ISequencessCache.GetCellsOfSequence.", exception);
            }
        }
        

        /// <summary>
        /// Get a cell of a sequence from the cache
        /// </summary>
        /// <param name="sequenceId">Sequence id</param>
        /// <param name="cellId">Cell id</param>
        /// <param name="requiredLanguages">List of required languages</param>
        /// <returns>The cell</returns>
        Cell ISequencesCache.GetCellOfSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> requiredLanguages)
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // A single cell is addressed by both sequence id and cell id.
                return CacheAccessFactory().GetCellOfSequence(sequenceId, cellId, requiredLanguages);
            }
            catch (CacheProviderException cacheProviderException)
            {
                throw new CacheException("Error in the Local access of ISequencessCache.GetCellOfSequence.", cacheProviderException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ISequencessCache.GetCellOfSequence.", exception);
            }
        }
        
        /// <summary>
        /// Reset the sequences cache
        /// </summary>
        void ISequencesCache.ResetSequencesCache()
        {
        }
        
        /// <summary>
        /// Dump the content of the sequences cache
        /// </summary>
        Collection<CacheDump> ISequencesCache.DumpSequences()
        {
            // Top security
            // The cache access is internally in the try/catch block so no need to use another one here
            try
            {
                // The return value here is null, not a collection.
                return null;
            }
            catch (FaultException faultException)
            {
                throw new CacheException("Error in the Local access of ISequencessCache.DumpSequences.", faultException);
            }
            catch (Exception exception)
            {
                throw new CacheException("Unexpected Exception in the Local part of ISequencessCache.DumpSequences.", exception);
            }
        }

        #endregion
        #endregion

        #region Helper methods

        /// <summary>
        /// Factory method to create the IServiceAccess instance which will be used to access the cache
        /// </summary>
        /// <returns>The cache access instance</returns>
        /// <exception cref="CacheException">When failed to instantiate the ServiceAccess</exception>
        internal static IServiceAccess CacheAccessFactory()
        {
            // Every cache call in this class goes through here, so each operation builds its own
            // ServiceAccess instance and keeps no state between calls. Any failure during
            // construction is wrapped in a CacheException.
            try
            {
                // A fresh instance is returned on every call. Callers hold it only for the one
                // operation they chain onto it.
                return new ServiceAccess();
            }
            catch (Exception exception)
            {
                // Callers invoke this inside their own try blocks. This CacheException is
                // therefore caught again by their general Exception handler and arrives wrapped a
                // second time, inside their "Unexpected Exception" message.
                throw new CacheException("Error while creating the ServiceAccessFactory", exception);
            }
        }

        #endregion
    }
}
