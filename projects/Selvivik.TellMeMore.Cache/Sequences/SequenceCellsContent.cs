/*
 * Holds the cached cells of each sequence in one process-wide instance, keyed by sequence id, with
 * each sequence's cells in a CellDictionary keyed by cell id. SequenceCellsData forwards to it for
 * adding, reading, resetting and cleaning. Reads hand back clones whose titles are cut down to the
 * requested languages, and each successful read stamps the sequence's LastAccess.
 * CleanByExpiration evicts sequences idle longer than an interval; CleanByMaxItems trims the count
 * once it reaches a limit. Both clean-ups are guarded by the dictionary's ProcessingCleanUp flag
 * and record LastCleanUp, which SequenceCellsData.RequiresCleanUp compares with the current time.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using System;
using PublicDomain;


namespace Selvivik.TellMeMore.Cache.Sequences
{
  /// <summary>
  /// Class SequenceCells
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
  [SuppressMessage("Microsoft.Performance", "CA1812", Justification = "Used internally as Singleton")]
  internal class SequenceCellsContent
    {
      /// <summary>
      /// Main object of the cache.
      /// </summary>
      private SequenceCellsDictionary _cache;
      

      /// <summary>
      /// Gets instance.
      /// </summary>
      internal static SequenceCellsContent Instance
        {
          // Every caller goes through this one instance, so the single _cache dictionary is the
          // state all methods share, and it is also the object they lock on.
          get { return Singleton<SequenceCellsContent>.Instance; }
        }

      /// <summary>
      /// Initializes a new instance of the SequenceCellsContent class.
      /// </summary>            
      SequenceCellsContent()
        {          
          // The outer dictionary stamps its own LastCleanUp when it is created, so the first
          // expiration check measures from when this instance was built.
          _cache = new SequenceCellsDictionary();          
        }



      /// <summary>
      /// Method to be called when a sequence is got from the webservice.
      /// </summary>
      /// <param name="sequenceId">Id of the sequence</param>
      /// <param name="cells">Cells of the sequence.</param>
      /// <returns>Returns True or False whetyher the element was added or not.</returns>
      internal bool AddElement(SelvivikId sequenceId, Collection < Cell > cells)
        {
          bool outReturnvalue = false;
          try
            {
              lock (_cache)
                {
                  // An already cached sequence is left as it is rather than replaced, yet true is
                  // still returned, so true means the sequence is now cached, not that this call
                  // added it.
                  if (!_cache.ContainsKey(sequenceId))
                    {                                            
                      // The CellDictionary constructor reads cells.Count and adds each cell under
                      // its Id, so a null collection or two cells with the same Id throw here and
                      // reach the caller as a CacheException; the new entry's LastAccess starts at
                      // the current time.
                      _cache.Add(sequenceId, new CellDictionary(cells));
                    }            
                  outReturnvalue = true;
                }
            }
          catch (CacheException )
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error on the AddElement method for Sequence " + sequenceId + ". " + ex.Message, ex);
            }
          
          return outReturnvalue;
        }

      /// <summary>
      /// method to be called to clone the cell.
      /// </summary>
      /// <param name="cell">Cell to clone.</param>
      /// <param name="requiredLanguages">Languages to clone.</param>
      /// <returns>Cloned Cell.</returns>
      Cell CloneCell(Cell cell, Collection<string> requiredLanguages)
        {
          // A null source gives a blank Cell rather than null.
          Cell newCell = new Cell();
          if (cell != null)
            {
              // These members are assigned as they stand, not copied here, so anything they refer
              // to is shared with the cell held in the cache; only Title is rebuilt.
              newCell.Activities = cell.Activities;
              newCell.ActivityInstanceNames = cell.ActivityInstanceNames;
              newCell.ActivityType = cell.ActivityType;
              newCell.AdditionalValue = cell.AdditionalValue;
              newCell.BusinessActivityBehavior = cell.BusinessActivityBehavior;
              newCell.Duration = cell.Duration;
              newCell.Id = cell.Id;
              newCell.IsLocalized = cell.IsLocalized;
              newCell.IsSupport = cell.IsSupport;
              newCell.PresentationActivityBehavior = cell.PresentationActivityBehavior;
              newCell.Title = new LocalizedTextDictionary();
              // Title keeps only entries whose language key is in requiredLanguages: with titles
              // for "en", "fr" and "de" and required ["fr"], the clone holds just "fr". A null or
              // empty list gives an empty Title.
              if (requiredLanguages != null && requiredLanguages.Count > 0) 
                {
                  if (cell.Title != null && cell.Title.Count > 0)
                    {
                      foreach (var value in cell.Title)
                        {
                          if (requiredLanguages.Contains(value.Key))
                            {
                              newCell.Title.Add(value.Key, value.Value);
                            }
                        }
                     }
                }
            }
          return newCell;       
        }

      /// <summary>
      /// Method to be called to get the cells for sequence from the cache.
      /// </summary>
      /// <param name="sequenceId">ID of the sequence we which to get.</param>
      /// <param name="requiredLanguages">List of languages required.</param>
      /// <returns>Returns the current sequence instance, with current values.</returns>
      internal Collection<Cell> GetElement(SelvivikId sequenceId, Collection<string> requiredLanguages)
        {
          // Stays null when the sequence is not cached, so callers can tell a miss from a cached
          // sequence, which yields a collection.
          Collection<Cell> outSequence = null;
          CellDictionary cellDictionary;
          try
            {
              lock (_cache)
                {
                  if (_cache.ContainsKey(sequenceId))
                    {
                      outSequence = new Collection<Cell>();
                      cellDictionary = _cache[sequenceId];
                      
                      foreach (var value in cellDictionary)
                        {
                          // Cells are cloned under the lock, so callers get their own Cell
                          // objects, each carrying only the requested title languages.
                          outSequence.Add(CloneCell(value.Value, requiredLanguages));
                        }

                      // Refreshing LastAccess on every hit is what keeps sequences that are still
                      // being read from being removed by CleanByExpiration.
                      _cache[sequenceId].LastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;                      
                    }
                }
            }
          catch (CacheException )
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error on the GetElement method for the Sequence " + sequenceId + ". " + ex.Message, ex);
            }

          return outSequence;
        }

      /// <summary>
      /// Returns null when the sequence is not cached, an empty new Cell when the sequence is
      /// cached but has no such cell id, and otherwise a clone filtered to the required languages.
      /// </summary>
      internal Cell GetCell(SelvivikId sequenceId, SelvivikId cellId, Collection<string> requiredLanguages)
        {
          Cell outCell = null;
          try
            {
              lock (_cache)
                {
                  if (_cache.ContainsKey(sequenceId))
                    {
                      outCell = new Cell();
                      if (_cache[sequenceId].ContainsKey(cellId))
                        {
                          outCell = CloneCell(_cache[sequenceId][cellId], requiredLanguages);                          
                          // LastAccess is refreshed only when the cell is found, so lookups of
                          // missing cells do not extend the sequence's stay in the cache.
                          _cache[sequenceId].LastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;                         
                        }
                    }
                }
            }
          catch (CacheException )
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error on the GetCell method for the Sequence " + sequenceId + " and cell " + cellId + ". " + ex.Message, ex);
            }

          return outCell;
        }

      /// <summary>
      /// Method to get the Cache Number of elements.
      /// </summary>
      /// <returns>Returns the number of sequences in cache.</returns>
      internal int GetNumberOfElements()
        {          
          // Counts sequences, not cells, and reads the count without taking the lock.
          return _cache.Count;
        }

      /// <summary>
      /// method to get the total memory allocated in the cache.
      /// </summary>
      /// <returns>Returns a value that tells how much memory is being reserved to keep the cache.</returns>
      internal int GetMemorySize()
        {
          // The figure comes from CacheDumpFunctions.GetSizeOf over the whole outer dictionary and
          // is reported by SequenceCellsData.Dump.
          return CacheDumpFunctions.GetSizeOf(_cache);
        }

      /// <summary>
      /// Resets the cache.
      /// </summary>
      internal void ResetSequencesCache()
        {
          try
            {
              lock (_cache)
                {
                  _cache.Clear();
                  // Stamping LastCleanUp here makes RequiresCleanUp measure its interval from the
                  // reset.
                  _cache.LastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;                  
                }
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error on the ResetLocalizedStringsCache method. " + ex.Message, ex);
            }
        }

      #region CLEANUP
      
      /// <summary>
      /// Gets the date of the last clean-up.
      /// </summary>
      /// <returns>Returns the date of the last clean-up of the cache</returns>
      internal DateTime LastCleanUp()
        {
          try
          {
            // Read without taking the lock.
            return _cache.LastCleanUp;
          }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Unexpected error in LastCleanUp for the Sequences Cache." + ex.Message, ex);
            }
        }

      /// <summary>
      /// Gets whether a clean-up is running.
      /// </summary>
      /// <returns>Returns true if a clean-up of the cache is in progress</returns>
      internal bool ProcessingCleanUp()
        {
          try
            {
              return _cache.ProcessingCleanUp;
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Unexpected error in ProcessingCleanUp for the Sequences Cache." + ex.Message, ex);
            }
        }

      /// <summary>
      /// Cleans the cache sequences by the time it can stay in the cache.
      /// </summary>
      /// <param name="interval">The expiration interval of the item.</param>
      internal void CleanByExpiration(int interval)
        {
          Selvivik.Log.LogCacheFactory.Current.Debug("Running CleanByExpiration for the Sequences Cache.");
          try
            {

              if (_cache != null)
                {
                  lock (_cache)
                    {
                      // When a clean-up is already marked as running, the body is skipped; both
                      // clean-up methods test and set the same flag under the same lock.
                      if (!_cache.ProcessingCleanUp)
                        {
                          _cache.ProcessingCleanUp = true;
                          Selvivik.Log.LogCacheFactory.Current.Debug("Clean up is starting.");
                          if (_cache.Count > 0)
                            {
                              // Keys are gathered first and removed after the loop because
                              // removing from a Dictionary while enumerating it throws
                              // InvalidOperationException.
                              Collection<SelvivikId> toRemove = new Collection<SelvivikId>();

                              foreach (var value in _cache)
                                {
                                  //Checks if the difference between the current date and the LastTimeAccessed is
                                  //bigger than the Expiration Period for the cache. If so, removes from the cache.
                                  if (DateTime.Compare(TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc, value.Value.LastAccess.AddMinutes(interval)) > 0)
                                    {
                                      // With interval 30 and LastAccess 10:00, a sequence is
                                      // queued by a check at 10:31 but kept by one at exactly
                                      // 10:30, because Compare must be strictly greater than zero.
                                      toRemove.Add(value.Key); 
                                    }
                                }
                              if (toRemove.Count > 0)
                                {
                                  for (int i = 0; i < toRemove.Count; i++)
                                    {
                                      _cache.Remove(toRemove[i]);
                                    }
                                }
                            }
                          Selvivik.Log.LogCacheFactory.Current.Debug("Clean up ended.");
                        }                        
                    }
                }
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error on the CleanByExpiration method for the Sequences Cache. " + ex.Message, ex);
            }
          finally
            {
              // This runs on success, on failure and when the work was skipped, so the flag always
              // ends false and LastCleanUp always gets the current time; these writes are made
              // outside the lock.
              _cache.ProcessingCleanUp = false;
              _cache.LastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
            }
        }

      /// <summary>
      /// Cleans the cache sequences by the maximum items it can have.
      /// </summary>
      /// <param name="maxItems">The Number of Max Items the cache can have.</param>
      /// <param name="pct">The Percentage of items to be removed.</param>
      internal void CleanByMaxItems(int maxItems, int pct)
        {
          Selvivik.Log.LogCacheFactory.Current.Debug("Running CleanByMaxItems for the localizedString Cache.");
          try
            {

              if (_cache != null)
                {
                  lock (_cache)
                    {
                      if (!_cache.ProcessingCleanUp)
                        {
                          _cache.ProcessingCleanUp = true;
                          // Nothing is removed until the count reaches maxItems; below that the
                          // method only clears the flag and stamps LastCleanUp.
                          if (_cache.Count >= maxItems)
                            {
                              Selvivik.Log.LogCacheFactory.Current.Debug("Cache count is " + _cache.Count.ToString(CultureInfo.InvariantCulture));
                              try
                                {
                                  Selvivik.Log.LogCacheFactory.Current.Debug("Max items is " + maxItems.ToString(CultureInfo.InvariantCulture));
                                  // With maxItems 100, pct 20 and 110 sequences cached: percent is
                                  // 0.2, the target kept is 100 - 20 = 80, so 30 are removed; the
                                  // cache ends pct percent below maxItems, not just back at it.
                                  decimal percent = Convert.ToDecimal(pct) / Convert.ToDecimal(100);
                                  // Convert.ToInt32 on a decimal rounds to the nearest integer
                                  // with halves going to even, so maxItems 5 and pct 50 gives 2.5,
                                  // rounded to 2, and a target of 3 kept.
                                  int numberOfItensToDestroy = _cache.Count - (maxItems - Convert.ToInt32(maxItems * percent));
                                  Selvivik.Log.LogCacheFactory.Current.Debug("Will destroy " + numberOfItensToDestroy.ToString(CultureInfo.InvariantCulture) + " items.");
                                  if (numberOfItensToDestroy > 0)
                                    {
                                      
                                      Collection<SelvivikId> toRemove = new Collection<SelvivikId>();
                                      int valuesToSave = _cache.Count - numberOfItensToDestroy;
                                      int j = 0;
                                      // The first valuesToSave entries in the dictionary's
                                      // enumeration order are kept and the rest queued for
                                      // removal; LastAccess plays no part in the choice.
                                      foreach (var value in _cache)
                                        {
                                          j++;
                                          if (j > valuesToSave)
                                            {
                                              toRemove.Add(value.Key);                                              
                                            }
                                        }
                                      
                                      Selvivik.Log.LogCacheFactory.Current.Debug("Clean up is starting.");
                                      if (toRemove != null && toRemove.Count > 0)
                                        {
                                          if (toRemove.Count > 0)
                                            {
                                              for (int i = 0; i < toRemove.Count; i++)
                                                {
                                                  _cache.Remove(toRemove[i]);                                                  
                                                }
                                            }
                                        }
                                    }
                                }
                              catch (Exception ex)
                                {
                                  // Failures while trimming are logged and not rethrown, so the
                                  // caller sees no exception and the finally block still clears
                                  // the flag.
                                  Selvivik.Log.LogCacheFactory.Current.Error("Error while cleaning the Sequences Cache. " + ex.Message, ex);
                                }
                            }
                          Selvivik.Log.LogCacheFactory.Current.Debug("Clean up ended.");
                        }
                    }
                }
            }
          catch (CacheException)
            {
              throw;
            }
          catch (Exception ex)
            {
              throw new CacheException("Error on the CleanByMaxItems method for localizedString Cache. " + ex.Message, ex);
            }
          finally
            {
              _cache.ProcessingCleanUp = false;
              _cache.LastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
            }
        }     

      #endregion
    }
}
