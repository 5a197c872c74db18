namespace Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation;

    /// <summary>
    /// Represents an activity of MediumWordAssociationWithReco type.
    /// </summary>
    [DataContract]
    public class ActivityMediumWordAssociationWithReco : ActivityMediumWordAssociation
    {
    }
}
