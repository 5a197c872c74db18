using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using PublicDomain;


namespace Selvivik.TellMeMore.Cache.Sequences
{
  /// <summary>
  /// SequenceCellsData Class;
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
  public static class SequenceCellsData
    {

      /// <summary>
      /// Determines if we need to do a clean-up, by comparing the current time
      /// and the last clean-up date.
      /// </summary>
      /// <param name="interval">The Expiration of the cache item.</param>
      /// <returns>True if we need to run a CleanUp, false otherwise.</returns>
      public static bool RequiresCleanUp(int interval)
        {
          bool outRequiresCleanUp = false;

          try
            {
              // A running clean-up means no new clean-up is needed, which matches the resource
              // cache check.
              if (!SequenceCellsContent.Instance.ProcessingCleanUp())
                {
                  // The clean-up is due once the last clean-up time plus the interval in minutes
                  // has passed.
                  if (DateTime.Compare(TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc, SequenceCellsContent.Instance.LastCleanUp().AddMinutes(interval)) > 0)
                    {
                      outRequiresCleanUp = true;
                    }
                }
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error while asking if the Clean up is necessary.", ex);
            }
          return outRequiresCleanUp;
        }

      /// <summary>
      /// Cleans the cache by Max Items.
      /// </summary>
      /// <param name="maxItems">The max Items in cache.</param>
      /// <param name="pct">The Pct.</param>
      public static void CleanByMaxItems(int maxItems, int pct)
        {
          try
            {
              SequenceCellsContent.Instance.CleanByMaxItems(maxItems, pct);
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Unexpected error in CleanByMaxItems for . " + ex.Message, ex);
            }
        }

      /// <summary>
      /// Cleanups the cache by expiration.
      /// </summary>
      /// <param name="interval">The interval.</param>
      public static void CleanByExpiration(int interval)
        {
          try
            {
              SequenceCellsContent.Instance.CleanByExpiration(interval);
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Unexpected error in CleanByExpiration for . " + ex.Message, ex);
            }
        }      

      /// <summary>
      /// Method to Add a Sequence to the cache.
      /// </summary>
      /// <param name="sequenceId">Id of the sequence to add.</param>
      /// <param name="cells">Cells of the sequence to add.</param>
      /// <returns>Returns true or false whether the sequence was added or not.</returns>
      public static bool AddSequence(SelvivikId sequenceId, Collection<Cell> cells)
        {
          bool outResultValue = false;
          try
            {
              outResultValue = SequenceCellsContent.Instance.AddElement(sequenceId, cells);
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error while adding the Sequence " + sequenceId + " to the cache.", ex);
            }
          return outResultValue;
        }

      /// <summary>
      /// Method to get the cells for a sequence from the cache.
      /// </summary>
      /// <param name="sequenceId">Id of the sequence.</param>
      /// <param name="requiredLanguages">Collection of languages that are required.</param>
      /// <returns>Returns A collection of cells for the Sequence.</returns>
      public static Collection<Cell> GetCellsForSequence(SelvivikId sequenceId, Collection<string> requiredLanguages)
        {
          try
            {
              return SequenceCellsContent.Instance.GetElement(sequenceId, requiredLanguages);
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error while Getting the sequence  " + sequenceId + " from the cache.", ex);
            }
        }

      /// <summary>
      /// Method to get the cell for a sequence from the cache.
      /// </summary>
      /// <param name="sequenceId">Id of the sequence.</param>
      /// <param name="cellId">Id of the cell.</param>
      /// <param name="requiredLanguages">Collection of languages that are required.</param>
      /// <returns>Returns the requested cell of the Sequence.</returns>
      public static Cell GetCellForSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> requiredLanguages)
        {
          try
            {
              return SequenceCellsContent.Instance.GetCell(sequenceId, cellId, requiredLanguages);
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error while Getting Cell " + cellId + " for sequence  " + sequenceId + " from the cache.", ex);
            }
        }
      /// <summary>
      /// Resets the sequences cache.
      /// This should be done after the cache is updated.
      /// </summary>
      public static void ResetSequencesCache()
        {
          try
            {
              SequenceCellsContent.Instance.ResetSequencesCache();
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error while reseting the ResetSequencesCache", ex);
            }
        }

      /// <summary>
      /// Method that retrieves a list with the size of this cache and the number of items.
      /// </summary>
      /// <returns>Returns a list with the number of items in the cache and the size in bytes of this cache.</returns>   
      public static Collection<CacheDump> Dump()
        {
          try
            {
              Collection<CacheDump> outCacheDumps = new Collection<CacheDump>();
                           
              //Gets the total number of items in this cache.
              int total = SequenceCellsContent.Instance.GetNumberOfElements();

              if (total > 0)
                {
                  CacheDump cacheDump = new CacheDump();
                  cacheDump.NumberOfItems = total;
                  cacheDump.Name = "Sequences";
                  // The settings are read from the "sequencesCache" configuration section, so
                  // renaming that section breaks the dump.
                  cacheDump.Settings = CacheSettingsSection.GetCacheSettings("sequencesCache").ToDictionary();
                  cacheDump.LastCleanUp = SequenceCellsContent.Instance.LastCleanUp();
                  cacheDump.MemorySize = SequenceCellsContent.Instance.GetMemorySize();

                  outCacheDumps.Add(cacheDump);
                }

              return outCacheDumps;                  
            }
          catch (CacheException ex)
            {
              throw new CacheException("Error while dumping the content cache.", ex);
            }
          catch (Exception ex)
            {
              throw new CacheException("Error while dumping the content cache.", ex);
            }
        }
    }
}
