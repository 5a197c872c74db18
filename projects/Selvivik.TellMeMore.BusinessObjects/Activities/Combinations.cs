/*
 * Process-wide cache of every ordering of 0..n-1, keyed by n. The indexer computes an entry on
 * first request under a writer lock and afterwards serves it under a reader lock. Concurrent
 * callers therefore share one computed collection per size, and every caller asking for that size
 * receives the same Collection instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.Types;
using System.Threading;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class Combinations
    {
        private ReaderWriterLock _CombinationsLock;

        Dictionary<int, Collection<int[]>> _combinations;


        private Combinations()
        {
            _CombinationsLock = new ReaderWriterLock();
            _CombinationsLock.AcquireWriterLock(-1 /*Timeout.Infinite*/);
            _combinations = new Dictionary<int, Collection<int[]>>();
            _CombinationsLock.ReleaseLock();
        }

        public static Combinations Instance
        {
            get { return Singleton<Combinations>.Instance; }
        }

        public Collection<int[]> this[int index]
        {
            get
            {
                _CombinationsLock.AcquireReaderLock(-1 /*Timeout.Infinite*/);
                if (!_combinations.ContainsKey(index))
                {
                    // UpgradeToWriterLock can let another writer run before it returns, so the
                    // dictionary is checked again before computing.
                    _CombinationsLock.UpgradeToWriterLock(-1 /*Timeout.Infinite*/); // Upgrade to writer lock
                    // Create the structure in cache
                    Collection<int[]> combinations;
                    if (!_combinations.TryGetValue(index, out combinations))
                    {
                        combinations = ComputeCombinations(index);
                        _combinations.Add(index, combinations);
                    }
                    // ReleaseLock frees the lock whatever its current mode, including the upgraded
                    // writer lock.
                    _CombinationsLock.ReleaseLock();
                    return combinations;
                }

                Collection<int[]> cachedCombinations = _combinations[index];
                _CombinationsLock.ReleaseLock();
                return cachedCombinations;
            }
        }

        /// <summary>
        /// Returns n! arrays, so the size of the result grows fast: 3 gives 6 and 5 gives 120. A
        /// size of 0 yields one empty array.
        /// </summary>
        private static Collection<int[]> ComputeCombinations(int arraySize)
        {
            int[] intArray = new int[arraySize];
            bool[] alreadyUsedValues = new bool[arraySize];

            for (int i = 0; i < arraySize; i++)
            {
                alreadyUsedValues[i] = false;
            }

            Collection<int[]> result = new Collection<int[]>();
            ComputeCombinations(0, arraySize, intArray, alreadyUsedValues, result);

            return result;
        }

        private static void ComputeCombinations(int index, int arraySize, int[] currentList, bool[] currentlyUsedIndexes, Collection<int[]> result)
        {
            if (index == arraySize)
            {
                // The working array is shared by every branch, so a copy is stored.
                int[] tmpArray = new int[arraySize];
                currentList.CopyTo(tmpArray, 0);
                result.Add(tmpArray);
                return;
            }

            // Backtracking places each free value in the current slot, fills the rest recursively,
            // then frees the value again. Trying values in ascending order emits the arrays in
            // lexicographic order; for 3 they are [0,1,2], [0,2,1], [1,0,2], [1,2,0], [2,0,1],
            // [2,1,0].
            for (int i = 0; i < arraySize; i++)
            {
                if (!currentlyUsedIndexes[i])
                {
                    currentlyUsedIndexes[i] = true;

                    currentList[index] = i;

                    ComputeCombinations(index + 1, arraySize, currentList, currentlyUsedIndexes, result);

                    currentlyUsedIndexes[i] = false;
                }

            }
        }
    }
}
