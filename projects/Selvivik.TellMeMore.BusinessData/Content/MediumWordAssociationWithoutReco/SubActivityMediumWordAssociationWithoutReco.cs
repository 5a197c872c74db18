namespace Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithoutReco
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation;
    
    /// <summary>
    /// Represents a sub activity of MediumWordAssociationWithoutReco type.
    /// </summary>
    [DataContract]
    public class SubActivityMediumWordAssociationWithoutReco : SubActivityMediumWordAssociation
    {
    }
}
