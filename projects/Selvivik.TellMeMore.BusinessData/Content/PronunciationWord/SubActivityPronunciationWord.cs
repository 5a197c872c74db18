namespace Selvivik.TellMeMore.BusinessData.Content.PronunciationWord
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Pronunciation;

    /// <summary>
    /// Represents an sub activity of PronunciationWord type.
    /// </summary>
    [DataContract]
    public class SubActivityPronunciationWord : SubActivityPronunciation
    {
    }
}
