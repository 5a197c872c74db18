/*
 * Lists the kinds of presentation data that subclasses report through TypeOfPresentationData. The
 * members take the values 0 to 3 in declaration order, so reordering them changes their integer
 * values.
 */
namespace Selvivik.TellMeMore.BusinessData.Activities.PresentationsData
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
    public enum PresentationDataType
    {
        MixCollectionIndexes,
        FreeDialogueChoiceIndexes,
        Consultation,
        [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "This is our name.")]
        SentenceIdCollection
    }
}
