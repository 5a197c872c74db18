namespace Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Pronunciation;
    
    /// <summary>
    /// Represents ann activity of PronunciationSentence type.
    /// </summary>
    [DataContract]
    public class ActivityPronunciationSentence : ActivityPronunciation
    {
    }
}
