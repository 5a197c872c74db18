using System;
using System.IO;
using System.Xml.Serialization;
using System.Configuration;
using System.Collections.ObjectModel;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.Types;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    /// <summary>
    /// General Data Access layer for Free Mode navigation.
    /// </summary>
    public sealed class DaGeneral : DaTool, IDaGeneral, IDaDataReader<TopicData>, IDaTransaction
    {
        #region (Not) Implemented

        /// <summary>
        /// (Not) Implemented LoadById method.
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns></returns>
        TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
        {
            // Not yet implemented method
            throw new DataAccessException("Method not implemented");
        }

        /// <summary>
        /// (Not) Implemented SelectAll method.
        /// </summary>
        /// <returns></returns>
        Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
        {
            // Not yet implemented method
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaGeneral implementation

        /// <summary>
        /// Interface implementation for ImportFreeMode.
        /// </summary>
        /// <param name="freeMode"></param>
        /// <returns></returns>
        bool IDaGeneral.ImportFreeMode(Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeMode freeMode)
        {
            // Declared outside the try so the finally block can close it; it stays null if opening
            // fails, and CloseDBConnection is then called with null.
            DbConnection conn = null; //DB connection
            try
            {
                //Open connection
                conn = SelectAndOpenConnection();

                // With a transaction, the base component is built on CurrentTransaction so the
                // import joins the caller's unit of work. Without one, it uses the default factory
                // and the connection opened above is not passed on.
                if (RequiresTransaction)
                {
                    //Creates concrete DA using the default factory with transaction
                    IDaFreeModeBase da = DaFreeModeBaseFactory.CreateFactory(CurrentTransaction);
                    // Returning from inside the try still runs the finally block, so the
                    // connection is closed after the import either way.
                    return da.ImportFreeMode(freeMode);
                }
                else
                {
                    //Creates concrete DA using the default factory
                    IDaFreeModeBase da = DaFreeModeBaseFactory.CreateFactory();
                    // No transaction here, so the import's own component decides how it connects.
                    return da.ImportFreeMode(freeMode);
                }
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                // Each data-access exception is rethrown with a bare throw, which keeps its type
                // and stack trace. Any other exception type also propagates unchanged, because
                // this method has no general catch.
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            finally
            {
                // Runs on success, on return and on any exception, so a connection opened by
                // SelectAndOpenConnection is always released here.
                CloseDBConnection(conn);
            }
        }

        /// <summary>
        /// Interface implementation for GetAvailableWorkshopItemsTypes.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="disciplineId"></param>
        /// <returns></returns>
        Collection<WorkshopType> IDaGeneral.GetAvailableWorkshopItemsTypes(LevelRange range, SelvivikId disciplineId)
        {
            // Unlike ImportFreeMode, this method opens no connection and uses no transaction, even
            // if the instance was built with one.
            try
            {
                //Check whether the parameter levelRange is null or not
                if (null == range)
                {
                    //Creates concrete DA using the default factory
                    IDaFreeModeBase da = DaFreeModeBaseFactory.CreateFactory();
                    // A null range falls back to the overload that takes only the discipline, so
                    // every level is considered.
                    return da.GetAvailableWorkshopItemsTypes(disciplineId);
                }
                else
                {
                    //Creates concrete DA using the default factory
                    IDaFreeModeBase da = DaFreeModeBaseFactory.CreateFactory();
                    // A non-null range is passed through unchanged to filter the workshop types by
                    // level.
                    return da.GetAvailableWorkshopItemsTypes(range, disciplineId);
                }
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for CheckContentAvaibility.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="disciplineId"></param>
        /// <returns></returns>
        bool IDaGeneral.CheckContentAvaibility(LevelRange range, SelvivikId disciplineId)
        {
            try
            {
                //Creates concrete DA using the default factory
                IDaFreeModeBase da = DaFreeModeBaseFactory.CreateFactory();
                // The range is passed on as given, including null; how null is handled is up to
                // the base component.
                return da.CheckContentAvaibility(range, disciplineId);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for GetAvailableWorkshopItemsTypes.
        /// </summary>
        /// <param name="disciplineId"></param>
        /// <returns></returns>
        Collection<WorkshopType> IDaGeneral.GetAvailableWorkshopItemsTypes(SelvivikId disciplineId)
        {
            try
            {
                //Creates concrete DA using the default factory
                IDaFreeModeBase da = DaFreeModeBaseFactory.CreateFactory();
                // Same query as the two-argument overload with a null range.
                return da.GetAvailableWorkshopItemsTypes(disciplineId);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for AddFreeModeConfiguration
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="configuration"></param>
        /// <returns></returns>
        bool IDaGeneral.AddFreeModeConfiguration(SelvivikId productId, FreeModeConfiguration configuration)
        {
            // Only set to true after the file has been written and closed, so any failure before
            // that point throws rather than returning false.
            bool res = false;

            try
            {
                XmlSerializer serializer = null;
                TextWriter productSettingsWriter = null;

                // Forward slashes from the ProductSettings setting are turned into backslashes to
                // form a Windows file path. If the setting is absent, the indexer returns null and
                // the Replace call throws; the general catch below then wraps that.
                String productSettingsCachePath = Paths.WebSite(true)
                + ConfigurationManager.AppSettings["ProductSettings"].Replace("/", "\\");

                if (!productSettingsCachePath.EndsWith("\\", System.StringComparison.OrdinalIgnoreCase))
                {
                    productSettingsCachePath += "\\";
                }

                // Prepare XML serializer.
                serializer = new XmlSerializer(typeof(FreeModeConfiguration));

                // Create target file.
                productSettingsWriter = new StreamWriter(productSettingsCachePath + productId + ".xml");

                // The writer is created outside this try, so a failed StreamWriter constructor
                // leaves nothing to dispose. Once it exists, it is disposed even if serialization
                // fails.
                try
                {
                    // Serialize configuration.
                    serializer.Serialize(productSettingsWriter, configuration);
                }
                finally
                {
                    // Disposing flushes the buffered XML to disk. Without it, the file could be
                    // left truncated.
                    productSettingsWriter.Dispose();
                }

                // Fine.
                res = true;
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception)
            {
                // Any non-data-access failure, such as I/O, a missing setting or serialization,
                // becomes a DataAccessException whose message carries only the product id. The
                // original exception is not attached as the inner exception.
                throw new DataAccessException("Unable to create the Free Mode Configuration for product " + productId.ToString());
            }

            // The new configuration is written to the file only, not to the cache.
            // GetFreeModeConfiguration returns a cached copy first, so the new file is read only
            // once there is no cache entry for this product.
            return res;
        }

        /// <summary>
        /// Interface implementation for GetFreeModeConfiguration.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        FreeModeConfiguration IDaGeneral.GetFreeModeConfiguration(SelvivikId productId)
        {
            FreeModeConfiguration res = null;

            try
            {
                // The cache is keyed by the product id's string form, the same key used when
                // adding an entry below.
                res = Selvivik.TellMeMore.Cache.Manager.FreeModeConfiguration.GetFreeModeConfiguration(productId.ToString() );
                // A cache miss falls through to the file, named "<productId>.xml" in the
                // ProductSettings folder, the same name AddFreeModeConfiguration writes.
                if (res == null)
                {
                    // Se la configurazione per il prodotto non e' presente in cache la cerca.
                    String productSettingsCachePath = Paths.WebSite(true) + ConfigurationManager.AppSettings["ProductSettings"].Replace("/", "\\");
                    if (!productSettingsCachePath.EndsWith("\\", System.StringComparison.OrdinalIgnoreCase))
                    {
                        productSettingsCachePath += "\\";
                    }

                    // Prepara il path del file.
                    String fileName = productSettingsCachePath + productId + ".xml";

                    // Se il file non esiste, esce.
                    if (!File.Exists(fileName))
                    {
                        // This DataAccessException is rethrown unchanged by the outer catch, so
                        // the caller sees the missing file name rather than the generic product
                        // message.
                        throw (new DataAccessException("Unable to find the file " + fileName));
                    }

                    // Apre il file in lettura.
                    Stream fileStream = null;
                    XmlSerializer productSettingSerializer = null;
                    TextReader productSettingsReader = null;
                    try
                    {
                        // FileMode.Open with read-only access never creates or changes the file.
                        // If the file disappears between the existence check and this line, the
                        // failure is wrapped by the catch below.
                        fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                        productSettingsReader = new StreamReader(fileStream);
                        productSettingSerializer = new XmlSerializer(typeof (FreeModeConfiguration));
                        // The cast assumes the root element matches FreeModeConfiguration. A
                        // different root makes Deserialize throw, and the catch below wraps that.
                        res = (FreeModeConfiguration) productSettingSerializer.Deserialize(productSettingsReader);

                        // Aggiunge in automatico la FreeModeConfiguration trovata alla cache.
                        Selvivik.TellMeMore.Cache.Manager.FreeModeConfiguration.AddFreeModeConfiguration(productId.ToString(), res);
                    }
                    catch (Exception ex)
                    {
                        // Covers open, deserialize and cache-add failures alike, keeping the cause
                        // as the inner exception. The outer DataAccessException catch passes it on
                        // unchanged.
                        throw new DataAccessException("Unable to deserialize file " + fileName, ex);
                    }
                    finally
                    {
                        // Either reference can still be null if the constructor that should have
                        // set it threw.
                        if (productSettingsReader != null)
                        {
                            productSettingsReader.Dispose();
                        }

                        // The stream is disposed after the reader wraps it. Disposing an
                        // already-closed FileStream again does nothing.
                        if (fileStream != null)
                        {
                            fileStream.Dispose();
                        }
                    }
                }
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
            catch (Exception)
            {
                // Reached only by non-data-access exceptions, for example from the cache manager
                // or the path setup. The cause is not attached.
                throw new DataAccessException("Unable to get the Free Mode Configuration for product " + productId.ToString());
            }

            // Either the cached instance or the one just read from the file and added to the
            // cache; never null when this line is reached.
            return res;
        }

        /// <summary>
        /// Interface implementation for GetWords.
        /// </summary>
        /// <param name="topicId"></param>
        /// <param name="familyId"></param>
        /// <param name="letter"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        Collection<SelvivikId> IDaGeneral.GetWords(SelvivikId topicId, SelvivikId familyId, string letter, LevelRange range)
        {
            try
            {
                // The letter narrows the word list; this overload differs from the later GetWords
                // only by that filter.
                return DaFreeModeBaseFactory.CreateFactory().GetWords(topicId, familyId, letter, range);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for GetAlphabetAvailabilitiesForFilter.
        /// </summary>
        /// <param name="topicId"></param>
        /// <param name="familyId"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        Collection<LetterAvailability> IDaGeneral.GetAlphabetAvailabilitiesForFilter(SelvivikId topicId, SelvivikId familyId, LevelRange range)
        {
            try
            {
                // Reports, for each letter, whether words exist under the same topic, family and
                // range filters as GetWords.
                return DaFreeModeBaseFactory.CreateFactory().GetAlphabetAvailabilitiesForFilter(topicId, familyId, range);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for GetFamilies.
        /// </summary>
        /// <param name="topicId"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        Collection<SelvivikId> IDaGeneral.GetFamilies(SelvivikId topicId, LevelRange range)
        {
            try
            {
                // No error wrapping here; an exception of a type outside DataAccessException
                // propagates unchanged to the caller.
                return DaFreeModeBaseFactory.CreateFactory().GetFamilies(topicId, range);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for GetWordsCount.
        /// </summary>
        /// <param name="topicId"></param>
        /// <param name="familyId"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        int IDaGeneral.GetWordsCount(SelvivikId topicId, SelvivikId familyId, LevelRange range)
        {
            try
            {
                // Uses the same filters as the three-argument GetWords, so the count should match
                // the size of that list.
                return DaFreeModeBaseFactory.CreateFactory().GetWordsCount(topicId, familyId, range);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for GetWords.
        /// </summary>
        /// <param name="topicId"></param>
        /// <param name="familyId"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        Collection<SelvivikId> IDaGeneral.GetWords(SelvivikId topicId, SelvivikId familyId, LevelRange range)
        {
            try
            {
                // Same query as the letter overload, without the letter filter.
                return DaFreeModeBaseFactory.CreateFactory().GetWords(topicId, familyId, range);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        /// <summary>
        /// Interface implementation for GetActivitiesByTopicForExportation
        /// </summary>
        /// <param name="topicId"></param>
        /// <param name="levelId"></param>
        /// <returns></returns>
        Collection<ActivityInformation> IDaGeneral.GetActivitiesByTopicForExportation(SelvivikId topicId, SelvivikId levelId)
        {
            // The level is given as a single id here, not as a LevelRange like the other queries.
            try
            {
                //Creates concrete DA using the default factory
                return DaFreeModeBaseFactory.CreateFactory().GetActivitiesByTopicForExportation(topicId, levelId);
            }
            //for not to loose generated exceptions
            catch (DataAccessRecordNotFoundException)
            {
                throw;
            }
            catch (DataAccessTransactionException)
            {
                throw;
            }
            catch (DataAccessConnectionException)
            {
                throw;
            }
            catch (DataAccessException)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="needTransaction"></param>
        public DaGeneral(bool needTransaction) : base(needTransaction) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="reusableTransaction"></param>
        public DaGeneral(DbTransaction reusableTransaction) : base(reusableTransaction) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DaGeneral() { }
    }
    /// <summary>
    /// Factory static class for Id data access layer that contains actions reserved to Free Mode.
    /// </summary>
    public static class DaGeneralFactory
    {
        /// <summary>
        /// Static factory method that creates an instance of DaGeneral that does not need transaction.
        /// </summary>
        public static IDaGeneral CreateFactory()
        {
            // No transaction: queries go through the default factory.
            return (new DaGeneral());
        }

        /// <summary>
        /// Static factory method that creates an instance of DaGeneral that needs transaction.
        /// </summary>
        public static IDaGeneral CreateFactory(bool needTransaction)
        {
            // The flag is handed to the base DaTool, which sets RequiresTransaction as read by
            // ImportFreeMode.
            return (new DaGeneral(needTransaction));
        }

        /// <summary>
        /// Static factory method that creates an instance of DaGeneral that needs reusable transaction.
        /// </summary>
        public static IDaGeneral CreateFactory(DbTransaction reusableTransaction)
        {
            // Lets ImportFreeMode join a transaction the caller already holds, through
            // CurrentTransaction.
            return (new DaGeneral(reusableTransaction));
        }
    }
}
