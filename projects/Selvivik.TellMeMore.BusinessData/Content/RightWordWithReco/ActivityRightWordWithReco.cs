namespace Selvivik.TellMeMore.BusinessData.Content.RightWordWithReco
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.RightWord;

    /// <summary>
    /// Represents an activity of RightWordWithReco type.
    /// </summary>
    [DataContract]
    public class ActivityRightWordWithReco : ActivityRightWord
    {
    }
}
