/*
 * Stores a root item index and a DoubleKeyDictionaryTree of computer answer indexes as
 * presentation data. The constructor creates the tree, so it is non-null unless the setter
 * replaces it. Both copy methods end in the typed overload. That overload overwrites the index and
 * hands the source tree to the existing tree's own CopyData, so the tree object held here is kept
 * rather than swapped.
 */
namespace Selvivik.TellMeMore.BusinessData.Activities.PresentationsData
{
    using System;
    using Selvivik.Types;

    [Serializable]
    public class FreeDialogueChoiceIndexes : PresentationData
    {
        #region Fields

        private int _rootItemIndex;
        private DoubleKeyDictionaryTree _computerAnswerIndex;

        #endregion

        #region Properties

        public int RootItemIndex
        {
            get
            {
                return _rootItemIndex;
            }
            set
            {
                _rootItemIndex = value;
            }
        }

        public DoubleKeyDictionaryTree ComputerAnswerIndex
        {
            get
            {
                return _computerAnswerIndex;
            }
            set
            {
                _computerAnswerIndex = value;
            }
        }

        public override PresentationDataType TypeOfPresentationData
        {
            get { return PresentationDataType.FreeDialogueChoiceIndexes; }
        }

        #endregion

        #region Constructors

        public FreeDialogueChoiceIndexes()
        {
            _computerAnswerIndex = new DoubleKeyDictionaryTree();
        }

        #endregion

        #region Public Methods

        public override void CopyData(PresentationData presentationData)
        {
            // The cast throws InvalidCastException for any other PresentationData subtype, while
            // null passes the cast and fails in the typed overload.
            var freeDialogueChoiceIndexes = (FreeDialogueChoiceIndexes)presentationData;
            CopyData(freeDialogueChoiceIndexes);
        }

        public void CopyData(FreeDialogueChoiceIndexes freeDialogueChoiceIndexes)
        {
            RootItemIndex = freeDialogueChoiceIndexes.RootItemIndex;
            ComputerAnswerIndex.CopyData(freeDialogueChoiceIndexes.ComputerAnswerIndex);
        }

        #endregion
    }
}
