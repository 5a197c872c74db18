/*
 * Pairs a sub-activity with its presentation data. The data object is set once in the constructor,
 * while the sub-activity is freely settable.
 */
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class  SubActivityPresentation<TSubActivity>  
        where TSubActivity : SubActivity
    {
        TSubActivity _subActivity;
        PresentationData _presentationData;

        public SubActivityPresentation(PresentationData presentationData)
        {
            _presentationData = presentationData;
        }

        public TSubActivity SubActivity
        {
            get { return _subActivity; }
            set { _subActivity = value; }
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
            // Calls CopyData on the instance given at construction rather than swapping the
            // reference, so the field always holds that object.
            PresentationData.CopyData(newPresentationData);
        }
    }
}
