/*
 * Random reordering and selection helpers for IList types, used to mix answer lists. Shuffle
 * reorders a list in place and returns the permutation it applied. ReorderCollectionAccordingToMix
 * can replay that permutation on a parallel collection so both stay aligned. ChooseAndShuffle
 * picks which answer indexes to present, combining kept correct indexes with random distractor
 * indexes. It then shuffles that index list through the Collection<int> instantiation of this same
 * class.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Selvivik.TellMeMore.BusinessExceptions;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    internal static partial class CollectionMixer<TList> where TList : IList, new()
    {
        public static Collection<int> Shuffle(TList listToMix, bool preventOriginalOrder)
        {
            Collection<int> mixIndex = new Collection<int>();
            TList newList = new TList();

            bool isOriginalOrder;
            int i, index, j;
            // When preventOriginalOrder is set and the list has more than one item, the whole draw
            // repeats while every index lands on its own position. Lists of zero or one item are
            // accepted as drawn, since no other order exists.
            do
            {
                mixIndex.Clear();
                newList.Clear();
                isOriginalOrder = true;

                int numberOfItemsInList = listToMix.Count;
                for (i = 0; i < numberOfItemsInList; i++)
                {
                    // Indexes are redrawn until an unused one appears, so mixIndex ends up as a
                    // permutation of 0..Count-1, where mixIndex[i] is the source position of the
                    // item placed at i.
                    index = Randomizer.GetRandomInt(numberOfItemsInList);
                    while (mixIndex.Contains(index))
                    {
                        index = Randomizer.GetRandomInt(numberOfItemsInList);
                    }
                    isOriginalOrder &= (index == i);
                    mixIndex.Add(index);
                    newList.Add(listToMix[index]);
                }

            } while (!(!isOriginalOrder || !preventOriginalOrder || listToMix.Count <= 1)); //prevents original order 

            // copy results
            for (j = 0; j < newList.Count; j++)
            {
                // Results are written back through the indexer, so the caller's list keeps its
                // identity and length. Example: source [a,b,c] with mixIndex [2,0,1] becomes
                // [c,a,b].
                listToMix[j] = newList[j];
            }

            return mixIndex;
        }

        public static Collection<int> ChooseAndShuffle(int correctAnswerIndex, TList answers, int numberOfDistractors)
        {
            if (correctAnswerIndex >= answers.Count)
            {
                throw new InvalidArgumentsException("CorrectAnswer index is not in the source collection");
            }

            Collection<int> correctAnswerIndexes = new Collection<int>();
            correctAnswerIndexes.Add(correctAnswerIndex);
            return ChooseAndShuffle(correctAnswerIndexes, answers, 1, numberOfDistractors);
        }

        public static Collection<int> ChooseAndShuffle(Collection<int> correctAnswerIndexes, TList answers, int numberOfCorrectAnswersToKeep, int numberOfDistractors)
        {
            if (numberOfCorrectAnswersToKeep + numberOfDistractors > answers.Count)
            {
                throw new InvalidArgumentsException("Too many answers expected given this source collection size.");
            }
            if (correctAnswerIndexes.Count > answers.Count)
            {
                throw new InvalidArgumentsException("Too many correct answer indexes.");
            }

            // The kept correct indexes come first, and distractor indexes are appended after them
            // before the final shuffle.
            Collection<int> indexesToKeep = CollectionMixer<Collection<int>>.ChooseRandomElementsFromList(numberOfCorrectAnswersToKeep, correctAnswerIndexes);

            int currentNumberOfDistractors = numberOfDistractors;
            // numberOfValidChoice counts the indexes that are not correct answers, so the loop
            // ends with either the requested distractors or no non-correct index left. Example: 5
            // answers, correct {1} and 2 distractors give 4 candidates, and two of {0,2,3,4} are
            // drawn at random.
            int numberOfValidChoice = answers.Count - correctAnswerIndexes.Count;

            while (currentNumberOfDistractors > 0 && numberOfValidChoice > 0)
            {
                int randomNumber = Randomizer.GetRandomInt(answers.Count);

                if (!indexesToKeep.Contains(randomNumber) && !correctAnswerIndexes.Contains(randomNumber))
                {
                    indexesToKeep.Add(randomNumber);
                    currentNumberOfDistractors--;
                    numberOfValidChoice--;
                }
            }

            // The chosen indexes are shuffled without forbidding their current order, so a correct
            // answer may still end up first.
            CollectionMixer<Collection<int>>.Shuffle(indexesToKeep, false);
            return indexesToKeep;
        }

        public static void ReorderCollectionAccordingToMix(TList collectionToReorder, Collection<int> originalOder)
        {
            TList newCollection = new TList();

            for (int i = 0; i < originalOder.Count; i++)
            {
                // The new order is built in a temporary list before the source is cleared, since
                // the source must stay readable while mapping. The result holds originalOder.Count
                // items, so positions left out of the mix are dropped. Example: [x,y,z] with [2,0]
                // becomes [z,x].
                newCollection.Add(collectionToReorder[originalOder[i]]);
            }

            collectionToReorder.Clear();

            for (int i = 0; i < newCollection.Count; i++)
            {
                collectionToReorder.Add(newCollection[i]);
            }
        }
    }
}
