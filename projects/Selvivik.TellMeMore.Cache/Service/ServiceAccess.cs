/*
 * Exposes the cache as a per-call WCF service whose operations hand each request to a static data
 * class for its cache area and return that class's result unchanged. Because a new instance serves
 * every call, all cached state lives in those static data classes, not in this class. Many add and
 * get operations then queue a cleanup pass through a parameterless delegate's BeginInvoke. That
 * pass reads a named cache settings section and, depending on its lifecycle mode, trims the store
 * by item count or by age. A CacheException from the data layer is turned into a FaultException
 * carrying a CacheServiceExceptionDetail, so clients receive a typed fault rather than a raw
 * error.
 */
namespace Selvivik.TellMeMore.Cache.Service
{
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Globalization;
    using System.ServiceModel;

    using Selvivik.Log;
    using Selvivik.TellMeMore.Resources.Types;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
    using Selvivik.Types;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.EditorialContent.Exploitation.Indexing;
    using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
    using Selvivik.EditorialContent.Exploitation.GrammarClasses;
    using Selvivik.TellMeMore.Cache.Exceptions;
    using Selvivik.TellMeMore.Cache.ActivityParameters;
    using Selvivik.TellMeMore.Cache.Sequences;
    using Selvivik.TellMeMore.Cache.Content;
    using Selvivik.TellMeMore.Cache.ProductSettings;
    using Selvivik.TellMeMore.Cache.FreeMode;
    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.Cache.LocalizedStrings;
    using Selvivik.TellMeMore.Cache.Resources;
   using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;

    /// <summary>
    /// Class Service Access
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.product.example/10/0/CacheSystem", InstanceContextMode = InstanceContextMode.PerCall)]
    public sealed class ServiceAccess : IServiceAccess
    {
        #region IServiceAccess Activity Parameters Members

        /// <summary>
        /// Parameterless void delegate type matching ActivityParametersCacheManager. Wrapping the
        /// static method in it is what lets the service operations start the cleanup pass with
        /// BeginInvoke and answer the client without waiting for it.
        /// </summary>
        delegate void ActivityParametersCacheManagerDelegate();

        /// <summary>
        /// Cleanup pass for the activity-parameters store, driven by the "activityParametersCache"
        /// settings that GetCacheSettings supplies on every run. It has a branch only for
        /// LifecycleMode.TimeExpiration: with a positive ExpirationTime, and once
        /// ActivityParametersData.RequiresCleanUp agrees for CheckCleanUpInterval, it removes
        /// entries by age. Any other mode, NoExpiration included, matches no case and the pass ends
        /// having done nothing, so this store is never trimmed by item count. It runs on a pool
        /// thread alongside other requests, and all the state it touches lives in
        /// ActivityParametersData.
        /// </summary>
        static void ActivityParametersCacheManager()
        {
            // The section name selects which configured limits apply; every activity-parameters
            // operation that queues this pass reads this same section.
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("activityParametersCache");

            // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
            switch (cacheSettings.LifecycleMode)
            {
                // Worked case: an ExpirationTime of 0 or less skips the whole branch, so no age
                // cleanup ever happens. An ExpirationTime of 30 reaches CleanByExpiration as 30;
                // its unit is set by the settings and the data class, not here.
                case LifecycleMode.TimeExpiration:
                    {
                        // CacheSettings Validation
                        if (cacheSettings.ExpirationTime > 0)
                        {
                            // RequiresCleanUp takes the check interval and decides from
                            // bookkeeping in ActivityParametersData whether this run cleans. A
                            // false result ends the pass, so queuing a pass on every call does not
                            // mean cleaning on every call.
                            if (ActivityParametersData.RequiresCleanUp(cacheSettings.CheckCleanUpInterval))
                            {
                                // Age-based removal; the threshold passed is ExpirationTime
                                // exactly as configured.
                                ActivityParametersData.CleanByExpiration(cacheSettings.ExpirationTime);
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Service for Adds the activity parameters.
        /// </summary>
        /// <param name="workingSessionId">The working session id.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddActivityParameters(string workingSessionId, Types.ActivityParameters parameters)
        {
            // Only a placeholder. The method returns only after the data call has assigned the
            // real result, and every failing path throws instead of returning, so this initial
            // false never reaches a client.
            bool addResult = false;

            // Only CacheException is turned into a typed fault below. An exception of any other
            // type, whether from the store or from BeginInvoke, leaves the method untranslated.
            try
            {
                // The entry trace is written before the store call, so it is logged even when that
                // call then faults.
                LogCacheFactory.Current.Debug("Entering IServiceAccess.AddActivityParameters.");

                // The working session id is the key, and the bool from ActivityParametersData goes
                // back to the client unchanged.
                addResult = ActivityParametersData.AddActivityParameters(workingSessionId, parameters);

                // Cleanup is queued only after the add has returned, so a faulted add schedules no
                // pass.
                ActivityParametersCacheManagerDelegate cacheManager = ActivityParametersCacheManager;
                // BeginInvoke runs the pass on a thread-pool thread and returns at once, so the
                // reply does not wait for cleanup. As EndInvoke is never called, an exception
                // raised inside the pass is not seen by this caller. The null callback and state
                // mean nothing is notified when the pass ends.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                // The detail object built from the CacheException travels in the fault, and the
                // reason text is the exception message labelled with the current culture. A client
                // can therefore catch FaultException<CacheServiceExceptionDetail> and read both.
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            // Reached only when the add and the queuing of the pass have both completed without
            // throwing.
            return addResult;
        }

        /// <summary>
        /// Service for GetActivityParameters.
        /// </summary>
        /// <param name="workingSessionId">The working session id.</param>
        /// <returns>Activity Parameters or fault</returns>
        Types.ActivityParameters IServiceAccess.GetActivityParameters(string workingSessionId)
        {
            // Null only until the lookup assigns it. Whatever ActivityParametersData yields for an
            // unknown session is what the caller gets.
            Types.ActivityParameters getResult = null;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetActivityParameters.");

                // Reads by working session id. A read queues the same cleanup pass as a write, so
                // traffic of either kind keeps the age check running.
                getResult = ActivityParametersData.GetActivityParameters(workingSessionId);

                ActivityParametersCacheManagerDelegate cacheManager = ActivityParametersCacheManager;
                // Fire-and-forget: the parameters are returned without waiting for any expiry this
                // pass performs, so an entry just returned may be removed by the pass soon after.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                // Same translation as in AddActivityParameters: the CacheException becomes a typed
                // fault, with its message as the reason.
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return getResult;
        }

        /// <summary>
        /// Service for KeepActivityParametersAlive.
        /// </summary>
        /// <param name="workingSessionId">The working session id.</param>
        void IServiceAccess.KeepActivityParametersAlive(string workingSessionId)
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.KeepActivityParametersAlive.");

                // Hands the session id to ActivityParametersData.KeepActivityParametersAlive. With
                // a void return, a client learns of a problem only through a fault.
                ActivityParametersData.KeepActivityParametersAlive(workingSessionId);

                ActivityParametersCacheManagerDelegate cacheManager = ActivityParametersCacheManager;
                // The pass starts only after the keep-alive call has returned, so the age check
                // works on the store as that call left it.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service for ResetActivityParametersCache.
        /// </summary>
        void IServiceAccess.ResetActivityParametersCache()
        {
            try
            {
                // Unlike the add, get and keep-alive operations, this reset writes no entry log
                // and queues no cleanup pass; it goes straight to ActivityParametersData.
                ActivityParametersData.ResetActivityParametersCache();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to dump ActivityParameters.
        /// </summary>
        Collection<CacheDump> IServiceAccess.DumpActivityParameters()
        {
            // Left unassigned on purpose. The compiler accepts the return below because the catch
            // always throws, so any path reaching it has assigned dump.
            Collection<CacheDump> dump;

            try
            {
                // The CacheDump records come from ActivityParametersData. Dumping neither logs nor
                // queues a cleanup pass, so it reports the store as it stands.
                dump = ActivityParametersData.Dump();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);

                // Only the message goes into the reason text. Anything more about the exception
                // reaches the client only through what CacheServiceExceptionDetail takes from it.
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return dump;
        }
        #endregion

        #region IServiceAccess Sequences Members

        /// <summary>
        /// Delegate matching SequencesCacheManager's parameterless void signature, used by the
        /// sequence operations to start that pass asynchronously.
        /// </summary>
        delegate void SequencesCacheManagerDelegate();

        /// <summary>
        /// Sequence-cache cleanup pass, configured by the "sequencesCache" section, with both
        /// lifecycle branches. Under NoExpiration it trims by size only when MaxItems and
        /// CleanUpPct are both positive; under TimeExpiration it trims by age only when
        /// ExpirationTime is positive. In both, RequiresCleanUp must first agree for
        /// CheckCleanUpInterval. Worked case: MaxItems 1000 with CleanUpPct 0 does nothing, while
        /// MaxItems 1000 with CleanUpPct 25 reaches CleanByMaxItems as 1000 and 25, unchanged. A
        /// mode with no case here leaves the cache untouched.
        /// </summary>
        static void SequencesCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("sequencesCache");

            // NoExpiration is a special case for this Cache!!! It NEVER expires!
            switch (cacheSettings.LifecycleMode)
            {
                // With no age limit under this mode, size is the only bound. Leaving either
                // MaxItems or CleanUpPct at zero means this pass never trims the sequence cache.
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (SequenceCellsData.RequiresCleanUp(cacheSettings.CheckCleanUpInterval))
                        {
                            // Which entries go, and how many for the given percentage, is decided
                            // inside SequenceCellsData from these two numbers.
                            SequenceCellsData.CleanByMaxItems(cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                // Age branch. A non-positive ExpirationTime turns it off, just as a zero size
                // setting turns off the branch above.
                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (SequenceCellsData.RequiresCleanUp(cacheSettings.CheckCleanUpInterval))
                        {
                            // The configured ExpirationTime is passed as is to SequenceCellsData,
                            // which decides which entries are old enough to drop.
                            SequenceCellsData.CleanByExpiration(cacheSettings.ExpirationTime);
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Add a new sequenceId and the cells
        /// </summary>
        /// <param name="sequenceId">SelvivikId to siplify interchaning inside the code</param>
        /// <param name="cells">Collection of Cell objects</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddSequence(SelvivikId sequenceId, Collection<Cell> cells)
        {
            // Placeholder for definite assignment; the value returned is always the one
            // SequenceCellsData gives back.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Formatted with InvariantCulture so the trace text does not change with the
                // server locale; the id's own ToString supplies the value.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceAccess.AddSequence with sequenceId {0}.", sequenceId.ToString()));
                
                // Stores the cells under the sequence id. The bool is SequenceCellsData's own
                // result and goes back to the client as is.
                addResult = SequenceCellsData.AddSequence(sequenceId, cells);
                SequencesCacheManagerDelegate cacheManager = SequencesCacheManager;
                // Queued only after a successful add. The client is answered while the size or age
                // pass may still be running.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                // Same fault shape as every other operation here, so sequence clients handle
                // failures the same way as the rest.
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Service to Get all the cells of a Sequence
        /// </summary>
        /// <param name="sequenceId">Sequence identifier</param>
        /// <param name="languages">collection of languages</param>
        /// <returns>Cells or fault</returns>
        Collection<Cell> IServiceAccess.GetCellsOfSequence(SelvivikId sequenceId, Collection<string> languages)
        {
            // Null until the lookup assigns it; the collection returned is whatever
            // SequenceCellsData produced, unchanged by this method.
            Collection<Cell> cells = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceAccess.GetCellsOfSequence with sequenceId {0}.", sequenceId.ToString()));
                
                // The languages collection travels with the sequence id into GetCellsForSequence,
                // which decides how it narrows the cells returned.
                cells = SequenceCellsData.GetCellsForSequence(sequenceId, languages);
                SequencesCacheManagerDelegate cacheManager = SequencesCacheManager;
                // A read queues the sequence pass too, so trimming keeps running even when no new
                // sequences are added.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return cells;
        }

        /// <summary>
        /// Service to get a specific Cell  of a Sequence
        /// </summary>
        /// <param name="sequenceId">Sequence identifier</param>
        /// <param name="cellId">Cell identifier</param>
        /// <param name="languages">list of languages</param>
        /// <returns>Cell or fault</returns>
        Cell IServiceAccess.GetCellOfSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> languages)
        {
            // Placeholder. A missing cell shows up as whatever GetCellForSequence returns or
            // throws, not as a value chosen here.
            Cell cellInfo = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // The cell id fills {0} and the sequence id fills {1}, so the log names the cell
                // before its sequence.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceAccess.GetCellOfSequence with cell {0} and Sequence {1}.", cellId.ToString(), sequenceId.ToString()));
                
                // Single-cell lookup that needs both ids plus the languages list.
                cellInfo = SequenceCellsData.GetCellForSequence(sequenceId, cellId, languages);
                SequencesCacheManagerDelegate cacheManager = SequencesCacheManager;
                // Queues the same sequence pass as the whole-sequence read; it is not narrowed to
                // the requested cell.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return cellInfo;
        }

        /// <summary>
        /// Service for ResetSequencesCache.
        /// </summary>
        void IServiceAccess.ResetSequencesCache()
        {
            try
            {
                // Unlike the activity-parameters reset, this one writes an entry log; like it, it
                // queues no cleanup pass.
                LogCacheFactory.Current.Debug("Entering IServiceAccess.ResetSequencesCache");
                
                // The whole reset is carried out by SequenceCellsData; nothing is cleared in this
                // method itself.
                SequenceCellsData.ResetSequencesCache();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to dump Sequences.
        /// </summary>
        Collection<CacheDump> IServiceAccess.DumpSequences()
        {
            // As in the other dumps, this is unassigned at declaration and relies on the catch
            // always throwing.
            Collection<CacheDump> dump;

            try
            {
                // Snapshot of the sequence store as CacheDump records, with no log entry and no
                // pass queued.
                dump = SequenceCellsData.Dump();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);

                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return dump;
        }

        #endregion

        #region IServiceAccess Content Members
        
        /// <summary>
        /// Delegate matching ContentActivitiesCacheManager, shared by the activity and
        /// cultural-theme operations.
        /// </summary>
        delegate void ContentActivitiesCacheManagerDelegate();

        /// <summary>
        /// Cleanup pass for the activity content cache. It reads "activitiesCache" and always names
        /// ContentCacheType.Activity, both when asking ContentData whether to clean and when
        /// cleaning. Both lifecycle branches use the same guards as the sequence pass: size
        /// trimming needs positive MaxItems and CleanUpPct, and age trimming needs a positive
        /// ExpirationTime. The activity and cultural-theme operations all queue this pass, so
        /// cultural-theme traffic also drives activity-cache cleanup.
        /// </summary>
        static void ContentActivitiesCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("activitiesCache");

            // The content type is fixed to Activity in every call below. This pass therefore
            // touches only that part of ContentData, which the later passes address with other
            // content types.
            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.Activity, cacheSettings.CheckCleanUpInterval))
                        {
                            // Example: MaxItems 200 and CleanUpPct 10 are passed with
                            // ContentCacheType.Activity exactly as read. What ten percent means in
                            // entries is worked out in ContentData.
                            ContentData.CleanByMaxItems(ContentCacheType.Activity, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }
                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.Activity, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age cleanup of the Activity content type only; the other content
                            // types have their own passes below.
                            ContentData.CleanByExpiration(ContentCacheType.Activity, cacheSettings.ExpirationTime);
                        }
                    }

                    break;
                }
            }
        }
        /// <summary>
        /// Add a new activity identifier and the activity to the activities cache
        /// </summary>
        /// <param name="activityId">The activity identifier</param>
        /// <param name="activity">The instance of the activity</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddActivity(string activityId, AIBase activity)
        {
            // Placeholder; the client receives ActivitiesData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // The trace prefix reads IServiceContentAccess although the method implements
                // IServiceAccess, so log searches for the content operations must use that prefix.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddActivity with activity {0}.", activityId));

                // Stores the activity instance under its string id through ActivitiesData.
                addResult = ActivitiesData.AddActivity(activityId, activity);
                ContentActivitiesCacheManagerDelegate cacheManager = ContentActivitiesCacheManager;
                // The pass queued here asks ContentData about ContentCacheType.Activity rather
                // than calling ActivitiesData.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Get an activity from the activities cache
        /// </summary>
        /// <param name="activityId">The activity identifier</param>
        /// <returns>The activity or fault</returns>
        AIBase IServiceAccess.GetActivity(string activityId)
        {
            // Null until ActivitiesData answers; the client gets that result unchanged.
            AIBase activity = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetActivity with activity {0}.", activityId));

                // Looks up by the same string id that was used when adding; no conversion is
                // applied to the id here.
                activity = ActivitiesData.GetActivity(activityId);
                ContentActivitiesCacheManagerDelegate cacheManager = ContentActivitiesCacheManager;
                // Reading an activity queues the same Activity pass as adding one.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return activity;
        }

        /// <summary>
        /// Adds the cultural themes.
        /// </summary>
        /// <param name="languageId">Language identifier</param>
        /// <param name="culturalThemes">Collection of cultural themes</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddCulturalThemes(string languageId, CulturalThemes culturalThemes)
        {
            // Placeholder, replaced by ActivitiesData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Logged with the language id, the key the themes are passed under.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddCulturalThemes with language {0}.", languageId));

                // Cultural themes are keyed by language id and stored through ActivitiesData, not
                // a store of their own in this class.
                addResult = ActivitiesData.AddCulturalThemes(languageId, culturalThemes);
                ContentActivitiesCacheManagerDelegate cacheManager = ContentActivitiesCacheManager;
                // No separate pass exists for themes; they queue the Activity content pass, which
                // is governed by "activitiesCache".
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Gets the cultural themes.
        /// </summary>
        /// <param name="languageId">Language identifier</param>
        /// <returns>Collection of cultural themes or fault</returns>
        CulturalThemes IServiceAccess.GetCulturalThemes(string languageId)
        {
            CulturalThemes culturalThemes = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetCulturalThemes with language {0}.", languageId));

                // Read with the same language id that AddCulturalThemes takes.
                culturalThemes = ActivitiesData.GetCulturalThemes(languageId);
                ContentActivitiesCacheManagerDelegate cacheManager = ContentActivitiesCacheManager;
                // Each theme read also queues the Activity pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return culturalThemes;
        }

        /// <summary>
        /// Adds the grammar categories.
        /// </summary>
        /// <param name="cats">The grammar categories</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddGrammarCategories(GrammarCategories cats)
        {
            // Placeholder for CommonData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug("Entering IServiceContentAccess.AddGrammarCategories.");

                // Grammar categories go to CommonData and, unlike the nearby content operations,
                // queue no cleanup pass, so no pass in this class trims them.
                addResult = CommonData.AddGrammarCategories(cats);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Gets the grammar category.
        /// </summary>
        /// <param name="grammarCategoryId">The grammar category id</param>
        /// <returns>The grammar category or fault</returns>
        GrammarCategory IServiceAccess.GetGrammarCategory(int grammarCategoryId)
        {
            // Placeholder; the category returned is whatever CommonData finds for the id.
            GrammarCategory cat = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // The int id is formatted with InvariantCulture so the number prints the same
                // under every server locale.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetGrammarCategory with grammar category {0}.", grammarCategoryId));

                // Lookup by numeric id, with no pass queued.
                cat = CommonData.GetGrammarCategory(grammarCategoryId);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return cat;
        }

        /// <summary>
        /// Adds the grammar point categories.
        /// </summary>
        /// <param name="cats">The grammar point categories</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddGrammarPointCategories(GrammarPointCategories cats)
        {
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug("Entering IServiceContentAccess.AddGrammarPointCategories.");

                // Grammar point categories are stored as one object through CommonData, with no
                // pass queued.
                addResult = CommonData.AddGrammarPointCategories(cats);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Gets the grammar point categories.
        /// </summary>
        /// <returns>The grammar point categories or fault</returns>
        GrammarPointCategories IServiceAccess.GetGrammarPointCategories()
        {
            // Null until CommonData answers.
            GrammarPointCategories cats = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug("Entering IServiceContentAccess.GetGrammarPointCategories.");

                // Takes no key: the stored grammar point categories come back as a whole.
                cats = CommonData.GetGrammarPointCategories();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return cats;
        }

        /// <summary>
        /// One delegate type serves all six glossary passes that follow, since they share the
        /// parameterless void signature. Each operation assigns the pass for the store it touches.
        /// </summary>
        delegate void ContentGlossaryCacheManagerDelegate();

        /// <summary>
        /// Cleanup for glossary sounds. This pass and the five other glossary passes all read
        /// "glossaryCache", so one MaxItems, CleanUpPct and ExpirationTime govern every glossary
        /// store, while each pass checks and cleans only its own ContentCacheType, here
        /// GlossarySounds. Changing that section changes the limits for sounds, translations, NF
        /// lists, sorted lists and filtered lists together. AddSound and GetSound queue this pass.
        /// </summary>
        static void ContentGlossarySoundCacheManager()
        {
            // Same section as the other five glossary passes.
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("glossaryCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossarySounds, cacheSettings.CheckCleanUpInterval))
                        {
                            // Example: with MaxItems 500 and CleanUpPct 20, this call receives 500
                            // and 20 together with GlossarySounds; no other glossary type is
                            // touched by it.
                            ContentData.CleanByMaxItems(ContentCacheType.GlossarySounds, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossarySounds, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age cleanup limited to GlossarySounds.
                            ContentData.CleanByExpiration(ContentCacheType.GlossarySounds, cacheSettings.ExpirationTime);
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Same guards and settings as the sound pass, applied to
        /// ContentCacheType.GlossaryTranslations. AddTranslation and GetTranslation queue it.
        /// </summary>
        static void ContentGlossaryTranslationCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("glossaryCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryTranslations, cacheSettings.CheckCleanUpInterval))
                        {
                            // Size trim for translations only, using the shared glossary limits.
                            ContentData.CleanByMaxItems(ContentCacheType.GlossaryTranslations, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryTranslations, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim for translations only, with the shared ExpirationTime.
                            ContentData.CleanByExpiration(ContentCacheType.GlossaryTranslations, cacheSettings.ExpirationTime);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Cleanup for ContentCacheType.GlossaryNeutralForms under the shared "glossaryCache"
        /// settings. AddNeutralFormList, GetNeutralForm and GetNeutralFormBySoundId queue it.
        /// </summary>
        static void ContentGlossaryNeutralFormCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("glossaryCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryNeutralForms, cacheSettings.CheckCleanUpInterval))
                        {
                            // Size trim for this content type only; sounds and translations keep
                            // their own counts.
                            ContentData.CleanByMaxItems(ContentCacheType.GlossaryNeutralForms, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryNeutralForms, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim for this content type only.
                            ContentData.CleanByExpiration(ContentCacheType.GlossaryNeutralForms, cacheSettings.ExpirationTime);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Cleanup for ContentCacheType.GlossaryNeutralFormsByLetter under the shared glossary
        /// settings, queued by the two SortedNFByLetter operations.
        /// </summary>
        static void ContentGlossaryNFByLetterCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("glossaryCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                    {
                        // CacheSettings Validation
                        if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                        {
                            // CleanUp Request Evaluation
                            if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryNeutralFormsByLetter, cacheSettings.CheckCleanUpInterval))
                            {
                                // A zero MaxItems or CleanUpPct in "glossaryCache" disables this
                                // trim along with the size trim of every other glossary type.
                                ContentData.CleanByMaxItems(ContentCacheType.GlossaryNeutralFormsByLetter, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                            }
                        }

                        break;
                    }

                case LifecycleMode.TimeExpiration:
                    {
                        // CacheSettings Validation
                        if (cacheSettings.ExpirationTime > 0)
                        {
                            // CleanUp Request Evaluation
                            if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryNeutralFormsByLetter, cacheSettings.CheckCleanUpInterval))
                            {
                                // Age trim for the by-letter type only.
                                ContentData.CleanByExpiration(ContentCacheType.GlossaryNeutralFormsByLetter, cacheSettings.ExpirationTime);
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Cleanup for ContentCacheType.GlossaryNeutralFormsByLevel, queued by the two
        /// SortedNFByLevel operations.
        /// </summary>
        static void ContentGlossaryNFByLevelCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("glossaryCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryNeutralFormsByLevel, cacheSettings.CheckCleanUpInterval))
                        {
                            // Size trim for the by-level type only.
                            ContentData.CleanByMaxItems(ContentCacheType.GlossaryNeutralFormsByLevel, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryNeutralFormsByLevel, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim for the by-level type only.
                            ContentData.CleanByExpiration(ContentCacheType.GlossaryNeutralFormsByLevel, cacheSettings.ExpirationTime);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Cleanup for ContentCacheType.GlossaryFilteredNeutralForms, queued by AddFilteredNFList
        /// and GetFilteredNFList, which pass a filter id rather than a language.
        /// </summary>
        static void ContentGlossaryFilteredNFCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("glossaryCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryFilteredNeutralForms, cacheSettings.CheckCleanUpInterval))
                        {
                            // Size trim for filtered lists only, with the same shared limits.
                            ContentData.CleanByMaxItems(ContentCacheType.GlossaryFilteredNeutralForms, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GlossaryFilteredNeutralForms, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim for filtered lists only.
                            ContentData.CleanByExpiration(ContentCacheType.GlossaryFilteredNeutralForms, cacheSettings.ExpirationTime);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Add a new sound object to the sound list cache
        /// </summary>
        /// <param name="language">The language of the sound</param>
        /// <param name="sound">The sound that will be added</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddSound(string language, Sound sound)
        {
            // Placeholder for GlossaryData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Only the language is logged, not the sound's id.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddSound with language {0}.", language));

                // Stores the sound for the language through GlossaryData; the bool is returned as
                // given.
                addResult = GlossaryData.AddSound(language, sound);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossarySoundCacheManager;
                // Queues the sound pass, not any other glossary pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Get an specified Sound from a specified language sound list
        /// </summary>
        /// <param name="language">The language of the specified sound list</param>
        /// <param name="soundId">The soundId of the desired sound</param>
        /// <returns>The Sound or fault</returns>
        Sound IServiceAccess.GetSound(string language, int soundId)
        {
            // Null until GlossaryData answers.
            Sound sound = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Only soundId is logged, not the language, so traces for the same id in different
                // languages read alike.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetSound with sound {0}.", soundId));

                // The lookup needs both the language and the sound id.
                sound = GlossaryData.GetSound(language, soundId);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossarySoundCacheManager;
                // A sound read queues the sound pass, as the add does.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return sound;
        }

        /// <summary>
        /// Add a Translation to the translations cache with a TranslationDictionary object
        /// </summary>
        /// <param name="language">TranslationDictionary language</param>
        /// <param name="translation">TranslationDictionary to be added</param>
        /// <param name="nfId">identifier of the neutral form associated with the translations</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddTranslation(string language, TranslationDictionary translation, int nfId)
        {
            // Placeholder for GlossaryData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // The language is logged; nfId is not.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddTranslation with language {0}.", language));

                // The dictionary is passed with the language and nfId; GetTranslation later asks
                // with the same language and nfId pair.
                addResult = GlossaryData.AddTranslation(language, translation, nfId);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryTranslationCacheManager;
                // Queues the translation pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Get a TranslationDictionary by its NF Id and language
        /// </summary>
        /// <param name="language">TranslationDictionary language</param>
        /// <param name="nfId">identifier of the TranslationDictionary</param>
        /// <returns>The TranslationDictionary or fault</returns>
        TranslationDictionary IServiceAccess.GetTranslation(string language, int nfId)
        {
            // Null until GlossaryData answers.
            TranslationDictionary translation = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Logs the nfId only, not the language.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetTranslation with neutral form {0}.", nfId));

                // Lookup by language plus nfId.
                translation = GlossaryData.GetTranslation(language, nfId);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryTranslationCacheManager;
                // Reads queue the translation pass as well.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return translation;
        }

        /// <summary>
        /// Add an neutral form list to the caches
        /// </summary>
        /// <param name="language">NeutralForm language</param>
        /// <param name="nfList">NeutralForm Collection</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddNeutralFormList(string language, NeutralFormList nfList)
        {
            // Placeholder for GlossaryData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddNeutralFormList with language {0}.", language));

                // A whole NF list is stored for the language in one call; the two single-entry
                // reads below take the same language.
                addResult = GlossaryData.AddNeutralFormList(language, nfList);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryNeutralFormCacheManager;
                // Queues the neutral-form pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Get an specified NeutralForm by the NeutralForm id
        /// </summary>
        /// <param name="language">NeutralForm language</param>
        /// <param name="nfId">identifier of the NeutralForm</param>
        /// <returns>The NeutralForm or fault</returns>
        NeutralForm IServiceAccess.GetNeutralForm(string language, int nfId)
        {
            // Null until GlossaryData answers.
            NeutralForm nf = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Logs the nfId only.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetNeutralForm with neutral form {0}.", nfId));

                // Lookup by language and int nfId.
                nf = GlossaryData.GetNeutralForm(language, nfId);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryNeutralFormCacheManager;
                // Reads queue the neutral-form pass too.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return nf;
        }

        /// <summary>
        /// Get an specified NeutralForm by the Sound id
        /// </summary>
        /// <param name="language">NeutralForm language</param>
        /// <param name="soundId">identifier of the Sound</param>
        /// <returns>The NeutralForm or fault</returns>
        NeutralForm IServiceAccess.GetNeutralFormBySoundId(string language, int soundId)
        {
            // Null until GlossaryData answers.
            NeutralForm nf = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Logs the sound id only.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetNeutralFormBySoundId with sound {0}.", soundId));

                // A second way into neutral forms, keyed by the language and a sound id instead of
                // an nfId.
                nf = GlossaryData.GetNeutralFormBySoundId(language, soundId);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryNeutralFormCacheManager;
                // Queues the neutral-form pass rather than the sound pass, even though the key is
                // a sound id.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return nf;
        }

        /// <summary>
        /// Add a SortedNFByLetter object to the sortedNFByLetter cache.
        /// </summary>
        /// <param name="language">SortedNFByLetter language</param>
        /// <param name="nfList">SortedNFByLetter to be added</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddSortedNFByLetter(string language, SortedNFByLetter nfList)
        {
            // Placeholder for GlossaryData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddSortedNFByLetter with language {0}.", language));

                // One sorted-by-letter object per language call.
                addResult = GlossaryData.AddSortedNFByLetter(language, nfList);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryNFByLetterCacheManager;
                // Queues the by-letter pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Get a SortedNFByLetter object by its language
        /// </summary>
        /// <param name="language">SortedNFByLetter language</param>
        /// <returns>The SortedNFByLetter or fault</returns>
        SortedNFByLetter IServiceAccess.GetSortedNFByLetter(string language)
        {
            // Null until GlossaryData answers.
            SortedNFByLetter nfList = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetSortedNFByLetter with language {0}.", language));

                // Takes only a language; the sorted object for that language comes back whole.
                nfList = GlossaryData.GetSortedNFByLetter(language);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryNFByLetterCacheManager;
                // Reads queue the by-letter pass too.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return nfList;
        }

        /// <summary>
        /// Add a SortedNFByLevel object to the sortedNFByLevel cache.
        /// </summary>
        /// <param name="language">SortedNFByLevel language</param>
        /// <param name="nfList">SortedNFByLevel to be added</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddSortedNFByLevel(string language, SortedNFByLevel nfList)
        {
            // Placeholder for GlossaryData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddSortedNFByLevel with language {0}.", language));

                // One sorted-by-level object per language call.
                addResult = GlossaryData.AddSortedNFByLevel(language, nfList);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryNFByLevelCacheManager;
                // Queues the by-level pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Get a SortedNFByLevel object by its language
        /// </summary>
        /// <param name="language">SortedNFByLevel language</param>
        /// <returns>The SortedNFByLevel or fault</returns>
        SortedNFByLevel IServiceAccess.GetSortedNFByLevel(string language)
        {
            // Null until GlossaryData answers.
            SortedNFByLevel nfList = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetSortedNFByLevel with language {0}.", language));

                // Takes only a language and returns that language's sorted-by-level object.
                nfList = GlossaryData.GetSortedNFByLevel(language);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryNFByLevelCacheManager;
                // Reads queue the by-level pass too.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return nfList;
        }

        /// <summary>
        /// Add a list of NeutralFormIds to a filter to the FilteredNF cache.
        /// </summary>
        /// <param name="filterId">A string to identify the filter</param>
        /// <param name="nfList">A list of NeutralFormId</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddFilteredNFList(string filterId, Collection<SelvivikId> nfList)
        {
            // Placeholder for GlossaryData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddFilteredNFList with filter ID {0}.", filterId));

                // Keyed by a filter id string chosen by the caller, not by a language.
                addResult = GlossaryData.AddFilteredNFList(filterId, nfList);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryFilteredNFCacheManager;
                // Queues the filtered-list pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Get a collection of NF Ids of a filter by its Id.
        /// </summary>
        /// <param name="filterId">The Id of the filter</param>
        /// <returns>A Collection of NeutralFormId</returns>
        Collection<SelvivikId> IServiceAccess.GetFilteredNFList(string filterId)
        {
            // Null until GlossaryData answers.
            Collection<SelvivikId> nfList = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetFilteredNFList with filter ID {0}.", filterId));

                // Read by the same filter id that was used when adding.
                nfList = GlossaryData.GetFilteredNFList(filterId);
                ContentGlossaryCacheManagerDelegate cacheManager = ContentGlossaryFilteredNFCacheManager;
                // Reads queue the filtered-list pass too.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return nfList;
        }

        /// <summary>
        /// Delegate shared by the three grammar passes that follow.
        /// </summary>
        delegate void ContentGrammarCacheManagerDelegate();

        /// <summary>
        /// Cleanup for ContentCacheType.GrammarPointList. It and the sub-point and part passes all
        /// read "grammarCache", so one set of limits covers the three grammar stores while each
        /// pass cleans only its own type. AddGrammarPointList, GetGrammarPoint and
        /// GetGrammarPointList queue it.
        /// </summary>
        static void ContentGrammarPointCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("grammarCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GrammarPointList, cacheSettings.CheckCleanUpInterval))
                        {
                            // Example: MaxItems 300 with CleanUpPct 0 skips this call; with
                            // CleanUpPct 15 the values 300 and 15 go to ContentData with
                            // GrammarPointList.
                            ContentData.CleanByMaxItems(ContentCacheType.GrammarPointList, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GrammarPointList, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim for grammar point lists only.
                            ContentData.CleanByExpiration(ContentCacheType.GrammarPointList, cacheSettings.ExpirationTime);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Cleanup for ContentCacheType.GrammarSubPointList under the shared "grammarCache"
        /// settings, queued by the three sub-point operations.
        /// </summary>
        static void ContentGrammarSubPointCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("grammarCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GrammarSubPointList, cacheSettings.CheckCleanUpInterval))
                        {
                             // Size trim for sub-point lists only.
                             ContentData.CleanByMaxItems(ContentCacheType.GrammarSubPointList, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }

                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GrammarSubPointList, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim for sub-point lists only.
                            ContentData.CleanByExpiration(ContentCacheType.GrammarSubPointList, cacheSettings.ExpirationTime);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Cleanup for ContentCacheType.GrammarPartList under the shared grammar settings, queued
        /// by AddGrammarPartList and GetGrammarPart.
        /// </summary>
        static void ContentGrammarPartCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("grammarCache");

            switch (cacheSettings.LifecycleMode)
            {
                // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
                case LifecycleMode.NoExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GrammarPartList, cacheSettings.CheckCleanUpInterval))
                        {
                            // Size trim for part lists only.
                            ContentData.CleanByMaxItems(ContentCacheType.GrammarPartList, cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }

                    break;
                }
                case LifecycleMode.TimeExpiration:
                {
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        // CleanUp Request Evaluation
                        if (ContentData.RequiresCleanUp(ContentCacheType.GrammarPartList, cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim for part lists only.
                            ContentData.CleanByExpiration(ContentCacheType.GrammarPartList, cacheSettings.ExpirationTime);
                        }
                    }
                    break;
                }
            }
        }
        
        /// <summary>
        /// Add a grammar point list for the specified language.
        /// </summary>
        /// <param name="language">GrammarList language</param>
        /// <param name="grammarPointList">GrammarList to be added</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddGrammarPointList(string language, GrammarList grammarPointList)
        {
            // Placeholder for GrammarData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddGrammarPointList with languague {0}.", language));

                // One grammar point list per language call.
                addResult = GrammarData.AddGrammarPointList(language, grammarPointList);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarPointCacheManager;
                // Queues the grammar point pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Get an specified GrammarPoint from the grammar point list.
        /// </summary>
        /// <param name="language">GrammarList language</param>
        /// <param name="grammarPointId">identifier of the GrammarPoint</param>
        /// <returns>The GrammarPoint or fault</returns>
        GrammarPoint IServiceAccess.GetGrammarPoint(string language, string grammarPointId)
        {
            // Null until GrammarData answers.
            GrammarPoint grammarPoint = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                // Grammar point ids are strings, so they are logged as they are.
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetGrammarPoint with grammar point {0}.", grammarPointId));

                // Lookup by language and string id.
                grammarPoint = GrammarData.GetGrammarPoint(language, grammarPointId);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarPointCacheManager;
                // Single-point reads queue the grammar point pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return grammarPoint;
        }

        /// <summary>
        /// Get the grammar point list.
        /// </summary>
        /// <param name="language">GrammarList language</param>
        /// <returns>The GrammarList or fault</returns>
        GrammarList IServiceAccess.GetGrammarPointList(string language)
        {
            // Null until GrammarData answers.
            GrammarList grammarPointList = null;

            try
            {
                // The trace names GrammarPointList without the Get prefix and leaves out the
                // language.
                LogCacheFactory.Current.Debug("Entering IServiceContentAccess.GrammarPointList.");

                // Returns the whole list for the language.
                grammarPointList = GrammarData.GetGrammarPointList(language);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarPointCacheManager;
                // Whole-list reads queue the same pass as single-point reads.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return grammarPointList;
        }
        
        /// <summary>
        /// Add a new GrammarSubPointList for the specified language.
        /// </summary>
        /// <param name="language">GrammarSubPointList language</param>
        /// <param name="grammarSubPointList">GrammarSubPointList to be added</param>
        /// <returns>True on success or fault</returns>
        bool IServiceAccess.AddGrammarSubPointList(string language, GrammarSubPointList grammarSubPointList)
        {
            // Placeholder for GrammarData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddGrammarSubPointList with language {0}.", language));

                // One sub-point list per language call.
                addResult = GrammarData.AddGrammarSubPointList(language, grammarSubPointList);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarSubPointCacheManager;
                // Queues the sub-point pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Get an specified GrammarSubPoint by the GrammarSubPoint id
        /// </summary>
        /// <param name="language">GrammarSubPointList language</param>
        /// <param name="grammarSubPointId">identifier of the GrammarSubPoint</param>
        /// <returns>The GrammarSubPoint or fault</returns>
        GrammarSubPoint IServiceAccess.GetGrammarSubPoint(string language, string grammarSubPointId)
        {
            // Null until GrammarData answers.
            GrammarSubPoint grammarSubPoint = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetGrammarSubPoint with grammar subpoint {0}.", grammarSubPointId));

                // Lookup by language and string sub-point id.
                grammarSubPoint = GrammarData.GetGrammarSubPoint(language, grammarSubPointId);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarSubPointCacheManager;
                // Sub-point reads queue the sub-point pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return grammarSubPoint;
        }

        /// <summary>
        /// Get an specified GrammarSubPointList by the language
        /// </summary>
        /// <param name="language">GrammarSubPointList language</param>
        /// <returns>The GrammarSubPointList or fault</returns>
        GrammarSubPointList IServiceAccess.GetGrammarSubPointList(string language)
        {
            // Null until GrammarData answers.
            GrammarSubPointList grammarSubPointList = null;

            try
            {
                // As with the point list, the trace leaves out the Get prefix and the language.
                LogCacheFactory.Current.Debug("Entering IServiceContentAccess.GrammarSubPointList.");

                // Returns the whole sub-point list for the language.
                grammarSubPointList = GrammarData.GetGrammarSubPointList(language);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarSubPointCacheManager;
                // Queues the sub-point pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return grammarSubPointList;
        }

        /// <summary>
        /// Add a new GrammarPartList for the specified language.
        /// </summary>
        /// <param name="language">GrammarPartList language</param>
        /// <param name="grammarPartList">GrammarPartList to be added</param>
        /// <returns>True on succes or fault</returns>
        bool IServiceAccess.AddGrammarPartList(string language, GrammarPartList grammarPartList)
        {
            // Placeholder for GrammarData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.AddGrammarPartList with language {0}.", language));

                // One part list per language call.
                addResult = GrammarData.AddGrammarPartList(language, grammarPartList);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarPartCacheManager;
                // Queues the part pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Get an specified GrammarPart by the GrammarPart id
        /// </summary>
        /// <param name="language">GrammarSubPointList language</param>
        /// <param name="grammarPartId">identifier of the GrammarPart</param>
        /// <returns>The GrammarPart or fault</returns>
        GrammarPart IServiceAccess.GetGrammarPart(string language, string grammarPartId)
        {
            // Null until GrammarData answers.
            GrammarPart grammarPart = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceContentAccess.GetGrammarPart with grammar part {0}.", grammarPartId));

                // Lookup by language and string part id.
                grammarPart = GrammarData.GetGrammarPart(language, grammarPartId);
                ContentGrammarCacheManagerDelegate cacheManager = ContentGrammarPartCacheManager;
                // Part reads queue the part pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return grammarPart;
        }

        /// <summary>
        /// Service to dump Content.
        /// </summary>
        Collection<CacheDump> IServiceAccess.DumpContent()
        {
            Collection<CacheDump> dump;

            try
            {
                // One dump for ContentData as a whole, the store that the activity, glossary and
                // grammar passes clean by ContentCacheType.
                dump = ContentData.Dump();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);

                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return dump;
        }
        #endregion

        #region IServiceProductSettingsAccess Default Product Members
        /// <summary>
        /// Adds the default product.
        /// </summary>
        /// <param name="product">The product</param>
        /// <returns>True or fault</returns>
        bool IServiceAccess.AddDefaultProduct(ProductSettingsData product)
        {
            // Placeholder for DefaultProductData's result.
            bool addResult = false;

            try
            {                
                LogCacheFactory.Current.Debug("Entering IServiceAccess.AddDefaultProduct.");

                // No cleanup pass is queued for the default product; in this class,
                // ResetDefaultProductCache is the operation that clears it.
                addResult = DefaultProductData.AddDefaultProduct(product);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Services to GetDefaultProduct.
        /// </summary>
        /// <param name="requiredlanguages">List of required Languages</param>
        /// <returns>The ProductSettingsData or fault</returns>
        ProductSettingsData IServiceAccess.GetDefaultProduct(Collection<string> requiredlanguages)
        {
            // Null until DefaultProductData answers.
            ProductSettingsData product = null;
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetDefaultProduct.");

                // requiredlanguages is passed through unchanged; how it shapes the settings
                // returned is decided in DefaultProductData.
                product = DefaultProductData.GetDefaultProduct(requiredlanguages);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return product;
        }

        /// <summary>
        /// Resets the default product cache.        
        /// </summary>
        void IServiceAccess.ResetDefaultProductCache()
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.ResetDefaultProductCache");
                // This reset is logged, unlike the free-mode and resource resets.
                DefaultProductData.ResetDefaultProductCache();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Adds the default product documentation dictionary
        /// </summary>
        /// <param name="documentation">The documentation</param>
        bool IServiceAccess.AddDefaultProductDocumentation(ProductDocumentationDictionary documentation)
        {
            // Placeholder for DefaultDocumentationData's result.
            bool addResult = false;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.AddDefaultProductDocumentation.");

                // Documentation goes to DefaultDocumentationData, a store separate from the
                // product settings, with its own get, reset and dump operations.
                addResult = DefaultDocumentationData.AddDefaultProductDocumentation(documentation);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Services to  GetDefaultProductDocumentation.
        /// </summary>
        ProductDocumentationDictionary IServiceAccess.GetDefaultProductDocumentation()
        {
            // Null until DefaultDocumentationData answers.
            ProductDocumentationDictionary documentation = null;
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetDefaultProductDocumentation.");

                // Takes no key; the stored documentation dictionary comes back as a whole.
                documentation = DefaultDocumentationData.GetDefaultProductDocumentation();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return documentation;
        }

        /// <summary>
        /// Resets the default product documentation cache.
        /// </summary>
        void IServiceAccess.ResetDefaultProductDocumentationCache()
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.ResetDefaultProductDocumentationCache");
                
                // Clears through DefaultDocumentationData only; the product settings store is not
                // touched.
                DefaultDocumentationData.ResetDefaultProductDocumentationCache();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to dump DefaultProduct cache.
        /// </summary>
        Collection<CacheDump> IServiceAccess.DumpDefaultProduct()
        {
            Collection<CacheDump> dump;

            try
            {
                // Dumps DefaultProductData only; documentation has its own dump below.
                dump = DefaultProductData.Dump();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);

                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return dump;
        }

        /// <summary>
        /// Service to dump DefaultProductDocumentation cache.
        /// </summary>
        Collection<CacheDump> IServiceAccess.DumpDefaultProductDocumentation()
        {
            Collection<CacheDump> dump;

            try
            {
                // Dumps the documentation store only.
                dump = DefaultDocumentationData.Dump();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);

                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return dump;
        }
        #endregion

        #region IServiceAccess FreeMode Configuration settings Members
        /// <summary>
        /// Adds the free mode configuration.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="configuration">The configuration.</param>
        bool IServiceAccess.AddFreeModeConfiguration(string productId, Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration configuration)
        {
            // Placeholder for FreeModeConfigurationData's result.
            bool addResult = false;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.AddFreeModeConfiguration.");

                // Keyed by product id, with no cleanup pass queued.
                addResult = FreeModeConfigurationData.AddFreeModeConfiguration(productId, configuration);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return addResult;
        }

        /// <summary>
        /// Gets the free mode configuration.
        /// </summary>
        /// <param name="productId">The product id.</param>
        Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration IServiceAccess.GetFreeModeConfiguration(string productId)
        {
            // Spelled out in full so the type binds to the BusinessData.FreeMode.Exploitation
            // class, whatever the other imported namespaces declare.
            Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration configuration = null;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetFreeModeConfiguration.");

                // Lookup by the same product id used when adding.
                configuration = FreeModeConfigurationData.GetFreeModeConfiguration(productId);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return configuration;
        }

        /// <summary>
        /// Resets the free mode configuration cache.        
        /// </summary>
        void IServiceAccess.ResetFreeModeConfigurationCache()
        {
            try
            {   
                // Like the activity-parameters reset, this one writes no entry log.
                FreeModeConfigurationData.ResetFreeModeConfigurationCache();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to dump FreeModeConfiguration cache.
        /// </summary>
        Collection<CacheDump> IServiceAccess.DumpFreeModeConfiguration()
        {
            Collection<CacheDump> dump;

            try
            {
                // Dumps the free-mode configuration store only.
                dump = FreeModeConfigurationData.Dump();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);

                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return dump;
        }
        #endregion
        
        #region IServiceAccess Localization Members

        /// <summary>
        /// Delegate matching LocalizedStringCacheManager.
        /// </summary>
        delegate void LocalizedStringCacheManagerDelegate();

        /// <summary>
        /// Cleanup for localized strings from "localizedStringsCache", with both branches and the
        /// usual guards: size trimming needs positive MaxItems and CleanUpPct, and age trimming
        /// needs a positive ExpirationTime. Only AddLocalizedString and GetLocalizedString queue
        /// it; the reset and dump do not.
        /// </summary>
        static void LocalizedStringCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("localizedStringsCache");

            // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
            switch (cacheSettings.LifecycleMode)
            {
                // This case has no braces, unlike the TimeExpiration case below; its break still
                // ends it before the next label.
                case LifecycleMode.NoExpiration:
                    // CacheSettings Validation
                    if (cacheSettings.MaxItems > 0 && cacheSettings.CleanUpPct > 0)
                    {
                        // CleanUp Request Evaluation
                        if (LocalizedStringsData.RequiresCleanUp(cacheSettings.CheckCleanUpInterval))
                        {
                            // Example: MaxItems 2000 and CleanUpPct 5 reach LocalizedStringsData
                            // as 2000 and 5; the number of strings removed is worked out there.
                            LocalizedStringsData.CleanByMaxItems(cacheSettings.MaxItems, cacheSettings.CleanUpPct);
                        }
                    }
                    break;

                case LifecycleMode.TimeExpiration:
                    {
                        // CacheSettings Validation
                        if (cacheSettings.ExpirationTime > 0)
                        {
                            if (LocalizedStringsData.RequiresCleanUp(cacheSettings.CheckCleanUpInterval))
                            {
                                // Age trim, reached only with a positive ExpirationTime and a true
                                // RequiresCleanUp.
                                LocalizedStringsData.CleanByExpiration(cacheSettings.ExpirationTime);
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Service to Add a LocalizedString.
        /// </summary>
        /// <param name="localizedStringId">Id of Resource element or dictionary</param>
        /// <param name="languages">Collection of Languages</param>
        /// <returns>True or Fault</returns>
        bool IServiceAccess.AddLocalizedString(string localizedStringId, LanguagesCollection languages)
        {
            // Placeholder for LocalizedStringsData's result.
            bool addResult = false;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceAccess.AddLocalizedString with localizedstring {0}.", localizedStringId));

                // The string id is wrapped in a SelvivikId here, so the add and the get must both
                // use this same conversion for their keys to match.
                addResult = LocalizedStringsData.AddLocalizedString(new SelvivikId(localizedStringId), languages); 
                LocalizedStringCacheManagerDelegate cacheManager = LocalizedStringCacheManager;
                // Queued only after a successful add.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return addResult;
        }

        /// <summary>
        /// Service to Get a LocalizedString.
        /// </summary>
        /// <param name="localizedStringId">Id of Resource element or dictionary</param>
        /// <param name="languages">Collection of Languages</param>
        /// <returns>Collection of LocalizedStrings or Fault</returns>
        LanguagesCollection IServiceAccess.GetLocalizedString(string localizedStringId, Collection<string> languages)
        {
            // Null until LocalizedStringsData answers; the LanguagesCollection is returned as is.
            LanguagesCollection localizedStrings = null;

            try
            {
                LogTool logTool = LogCacheFactory.Current;
                logTool.Debug(string.Format(CultureInfo.InvariantCulture, "Entering IServiceAccess.GetLocalizedString with localizedstring {0}.", localizedStringId));

                // Uses the same SelvivikId wrapping as AddLocalizedString, with the languages
                // filter passed through.
                localizedStrings = LocalizedStringsData.GetLocalizedString(new SelvivikId(localizedStringId), languages);
                LocalizedStringCacheManagerDelegate cacheManager = LocalizedStringCacheManager;
                // Reads queue the localized-string pass too.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return localizedStrings;
        }
      
        /// <summary>
        /// Service to Reset the LocalizedString cache.
        /// </summary>
        void IServiceAccess.ResetLocalizedStringsCache()
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.ResetLocalizedStringsCache");

                // Logged, but no cleanup pass is queued.
                LocalizedStringsData.ResetLocalizedStringsCache();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to Dump all LocalizedString.
        /// </summary>
        Collection<CacheDump> IServiceAccess.DumpLocalizedStrings()
        {
            Collection<CacheDump> dump;

            try
            {
                // Dumps the localized-string store only.
                dump = LocalizedStringsData.Dump();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);

                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
            
            return dump;
        }
        #endregion

        #region IServiceAccess Preferences Member

        /// <summary>
        /// Delegate matching ResourceCacheManager.
        /// </summary>
        delegate void ResourceCacheManagerDelegate();

        /// <summary>
        /// Cleanup for resources from "resourceCache", with only a TimeExpiration branch: a
        /// positive ExpirationTime and a true RequiresCleanUp lead to removal by age. Under
        /// NoExpiration, or any other mode, the pass does nothing, so resources are never trimmed
        /// by count. AddResources, GetResource and GetResourceName queue it; ResourceExists, the
        /// fallback-language and resource-id operations and the cache-built checks do not.
        /// </summary>
        static void ResourceCacheManager()
        {
            CacheSettingsSection cacheSettings = CacheSettingsSection.GetCacheSettings("resourceCache");

            // NoExpiration is a special case for the Content Cache!!! It NEVER expires!
            switch (cacheSettings.LifecycleMode)
            {                
                // Example: ExpirationTime 0 disables resource cleanup altogether; ExpirationTime
                // 60 is handed to CleanByExpiration as 60.
                case LifecycleMode.TimeExpiration:
                    // CacheSettings Validation
                    if (cacheSettings.ExpirationTime > 0)
                    {
                        if (ResourceData.RequiresCleanUp(cacheSettings.CheckCleanUpInterval))
                        {
                            // Age trim of resources, with ExpirationTime as configured.
                            ResourceData.CleanByExpiration(cacheSettings.ExpirationTime);
                        }
                    }

                    break;
            }
        }
        /// <summary>
        /// Service to Check if any resource with a specified languagefrom a specified customer exists 
        /// </summary>
        bool IServiceAccess.ResourceExists(string languageId, string customerName, string resourceName)
        {
            // default(bool) is false, and it is overwritten by the data call before any return.
            bool hasResource = default(bool);

            try
            {
                // The trace says HasResource rather than ResourceExists.
                LogCacheFactory.Current.Debug("Entering IServiceAccess.HasResource");

                // Checks by language, customer and resource name, with no cleanup pass queued.
                hasResource = ResourceData.ResourceExists(languageId, customerName, resourceName);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                // The reason text here carries InvariantCulture, as in AddResources, GetResource,
                // AddResourceIds and the three cache-built checks. The other operations label it
                // with CurrentCulture; only that label differs, not the message.
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.InvariantCulture)));
            }

           return hasResource;
        }

        /// <summary>
        /// Services to AddResources.
        /// </summary>
        void IServiceAccess.AddResources(string customerName, ResourceElementCollection collection)
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.AddResources");

                // Adds the collection under customerName. With a void return, the client learns of
                // a failure only through a fault.
                ResourceData.AddResources(customerName, collection);
                ResourceCacheManagerDelegate cacheManager = ResourceCacheManager;
                // Queued only after the add has returned.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// Service to GetResource.
        /// </summary>
        string IServiceAccess.GetResource(string language, string customerName, string resourceName)
        {
            // default(string) is null, and it is replaced by the lookup result before returning.
            string resource = default(string);

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetResource");

                // Looks up by language, customer and resource name; the pass queued next may then
                // expire resource entries by age.
                resource = ResourceData.GetResource(language, customerName, resourceName);
                ResourceCacheManagerDelegate cacheManager = ResourceCacheManager;
                // Reads queue the resource pass too.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.InvariantCulture)));
            }

            return resource;
        }

        /// <summary>
        /// Service to GetResourceName.
        /// </summary>
        string IServiceAccess.GetResourceName(int resourceId)
        {
            // Null until ResourceData answers.
            string resourceName = default(string);

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetResourceName");

                // Maps an int id to a resource name through ResourceData.
                resourceName = ResourceData.GetResourceName(resourceId);
                ResourceCacheManagerDelegate cacheManager = ResourceCacheManager;
                // Name lookups also queue the resource pass.
                cacheManager.BeginInvoke(null, null);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                // Unlike GetResource, this fault labels its reason with CurrentCulture.
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return resourceName;
        }

        /// <summary>
        /// Services to AddFallbackLanguages.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        void IServiceAccess.AddFallbackLanguages(Dictionary<string, Collection<string>> languages)
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.AddFallbackLanguages");

                // The dictionary, keyed by string with a collection of strings for each key, goes
                // to ResourceData in one call, with no pass queued.
                ResourceData.AddFallbackLanguages(languages);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to GetFallbackLanguage.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        Collection<string> IServiceAccess.GetFallbackLanguage(string language)
        {
            // Null until ResourceData answers.
            Collection<string> fallbackLanguages = null;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetFallbackLanguage");

                // Returns the collection for one language key.
                fallbackLanguages = ResourceData.GetFallbackLanguage(language);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }

            return fallbackLanguages;
        }

        /// <summary>
        /// Service to GetFallbackLanguages.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        Dictionary<string, Collection<string>> IServiceAccess.GetFallbackLanguages()
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.GetFallbackLanguages");

                // Returns from inside the try, so no local is needed; a CacheException from this
                // call is still converted by the catch.
                return ResourceData.GetFallbackLanguages();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to AddResourceIds.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design choice for the cache to use List only with a Deserialize Class")]
        void IServiceAccess.AddResourceIds(List<ResourceElement> collection)
        {
            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.AddResourceIds");

                // The list goes to ResourceData in one call, with no pass queued.
                ResourceData.AddResourceIds(collection);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// Services to Check if the ResourceId cache is built.
        /// </summary>
        bool IServiceAccess.ResourceIdsCacheBuilt()
        {
            // Placeholder for ResourceData's answer.
            bool cacheBuilt = false;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.ResourceIdsCacheBuilt");

                // Takes no key and returns ResourceData's answer for the resource-id store.
                cacheBuilt = ResourceData.ResourceIdsCacheBuilt();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.InvariantCulture)));
            }

            return cacheBuilt;
        }

        /// <summary>
        /// Service to Check if the FallbackLanguageCache is built.
        /// </summary>
        /// <returns>True or False or Fault</returns>
        bool IServiceAccess.FallbackLanguageCacheBuilt()
        {
            // Placeholder for ResourceData's answer.
            bool cacheBuilt = false;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.FallBackLanguageCacheBuilt");

                // The trace spells it FallBack, while the method name uses Fallback.
                cacheBuilt = ResourceData.FallbackLanguageCacheBuilt();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.InvariantCulture)));
            }

            return cacheBuilt;
        }

        /// <summary>
        /// Service to Check if the ResourceCache is built.
        /// </summary>
        bool IServiceAccess.ResourceCacheBuilt(string language, string customerName)
        {
            // Placeholder for ResourceData's answer.
            bool cacheBuilt = false;

            try
            {
                LogCacheFactory.Current.Debug("Entering IServiceAccess.ResourceCacheBuilt");

                // Answers for one language and customer pair.
                cacheBuilt = ResourceData.ResourceCacheBuilt(language, customerName);
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.InvariantCulture)));
            }

            return cacheBuilt;
        }

        /// <summary>
        /// Service to ResetResourceCache.
        /// </summary>
        void IServiceAccess.ResetResourceCache()
        {
            try
            {
                // No entry log, unlike most other operations here.
                ResourceData.ResetResourceCache();
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Service to ResetFallbackLanguageCache.
        /// </summary>
        void IServiceAccess.ResetFallbackLanguageCache()
        {
            try
            {
                // No entry log; only the fallback-language store is reset.
                ResourceData.ResetFallbackLanguageCache();                
            }
            catch (CacheException fe)
            {
                // CacheServiceExceptionDetail for WCF Faults
                CacheServiceExceptionDetail detail = new CacheServiceExceptionDetail(fe);
                throw new FaultException<CacheServiceExceptionDetail>(detail, new FaultReason(new FaultReasonText(fe.Message, System.Globalization.CultureInfo.CurrentCulture)));
            }
        }
        #endregion      
    }
}
