/*
 * Pairs one activity of a chosen Activity subtype with its behaviour dictionary so both travel as
 * one serialized object. Both members are plain get/set wrappers over fields, and both start null.
 */
using System.Runtime.Serialization;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content
{
    /// <summary>
    /// The {0} placeholder takes the data contract name of TActivity, so a presentation of an
    /// activity whose contract name is X is serialized as XPresentation.
    /// </summary>
    [DataContract(Name="{0}Presentation")]
    public class ActivityPresentation<TActivity> where TActivity : Activity
    {
        private TActivity                           _activity;
        private PresentationActivityBehaviorDictionary      _presentationActivityBehavior;

        [DataMember]
        public TActivity Activity
        {
            get { return _activity; }
            set { _activity = value; }
        }

        [DataMember]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public PresentationActivityBehaviorDictionary PresentationActivityBehavior
        {
            get { return _presentationActivityBehavior; }
            set { _presentationActivityBehavior = value; }
        }
    }
}
