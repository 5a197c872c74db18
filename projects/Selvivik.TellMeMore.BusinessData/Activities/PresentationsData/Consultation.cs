/*
 * Marks a consultation as presentation data that carries no values of its own; it only reports its
 * PresentationDataType, so callers can tell it apart from the other subtypes.
 */
namespace Selvivik.TellMeMore.BusinessData.Activities.PresentationsData
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    [Serializable]
    public class Consultation : PresentationData
    {
        #region Properties

        public override PresentationDataType TypeOfPresentationData
        {
            get { return PresentationDataType.Consultation; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The class has no fields, so there is nothing to copy, and any argument, including null,
        /// is ignored.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Required by abstract implementation, but not used in this class.")]
        public override void CopyData(PresentationData presentationData)
        {
        }

        #endregion
    }
}
