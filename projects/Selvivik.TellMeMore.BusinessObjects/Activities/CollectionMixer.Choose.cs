using System.Collections;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    internal static partial class CollectionMixer<TList> where TList : IList, new()
    {
        /// <summary>
        /// Returns a new list of numberOfElements items of the given list, each position drawn at
        /// random and never twice; a list shorter than that gives all of its items.
        /// </summary>
        public static TList ChooseRandomElementsFromList(int numberOfElements, TList list)
        {
            TList chosenElements = new TList();
            Collection<int> chosenPositions = new Collection<int>();

            while (chosenElements.Count < numberOfElements && chosenPositions.Count < list.Count)
            {
                int position = Randomizer.GetRandomInt(list.Count);
                if (!chosenPositions.Contains(position))
                {
                    chosenPositions.Add(position);
                    chosenElements.Add(list[position]);
                }
            }

            return chosenElements;
        }
    }
}
