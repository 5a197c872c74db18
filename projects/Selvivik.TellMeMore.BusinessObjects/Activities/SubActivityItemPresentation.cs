/*
 * Pairs a sub-activity item with the presentation data used to show it. The presentation data
 * object is fixed at construction and only its contents change, while the item can be replaced at
 * any time.
 */
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class  SubActivityItemPresentation<TSubActivityItem>
        where TSubActivityItem : SubActivityItem
    {
        TSubActivityItem _subActivityItem;
        PresentationData _presentationData;

        public SubActivityItemPresentation(PresentationData presentationData)
        {
            _presentationData = presentationData;
        }

        public TSubActivityItem SubActivityItem
        {
            get
            {
                return _subActivityItem;
            }
            set
            {
                _subActivityItem = value;
            }
        }

        public PresentationData PresentationData
        {
            get
            {
                return _presentationData;
            }
        }

        public void UpdatePresentationData(PresentationData newPresentationData)
        {
            // Passes the new values to CopyData on the existing object instead of replacing the
            // reference, so holders of PresentationData keep the same instance.
            PresentationData.CopyData(newPresentationData);
        }
    }
}
