namespace Selvivik.TellMeMore.BusinessData.Activities.PresentationsData
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer only reads or writes a subclass through this base type if it is listed in
    /// XmlInclude, so a new kind needs its own attribute here.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof (Consultation))]
    [XmlInclude(typeof (FreeDialogueChoiceIndexes))]
    [XmlInclude(typeof (MixCollectionIndexes))]
    public abstract class PresentationData
    {
        /// <summary>
        /// When a subclass is called, this property is redefined by the <see cref="PresentationDataType"/> of the subclass called.
        /// </summary>
        public abstract PresentationDataType TypeOfPresentationData { get; }

        /// <summary>
        /// Callers pass an instance of the same kind; the shown implementations cast without
        /// checking, so a different kind throws InvalidCastException.
        /// </summary>
        public abstract void CopyData(PresentationData presentationData);
    }
}
