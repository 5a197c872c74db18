namespace Selvivik.TellMeMore.BusinessData.Content.SentencePractice
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Practice;

    /// <summary>
    /// Represents an activity of SentencePractice type.
    /// </summary>
    [DataContract]
    public class ActivitySentencePractice : ActivityPractice
    {
    }
}
