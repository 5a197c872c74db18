namespace Selvivik.TellMeMore.BusinessData.Content.RightWordWithoutReco
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.RightWord;

    /// <summary>
    /// Represents a sub activity of RightWordWithoutReco type.
    /// </summary>
    [DataContract]
    public class SubActivityRightWordWithoutReco : SubActivityRightWord
    {
    }
}
