using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Usages of an exercise content. A usage is written into the keys of the content's sentences
    /// (activityId_usage_index), where FormReaderFactory reads it back as the activity type whose
    /// reader reads that content: its value is that activity type's.
    /// </summary>
    [Serializable]
    public enum UsageType
    {
        CrosswordAudioDiffusion = 14,
        CrosswordTranslation = 15,
        PronunciationSentence = 7
    }
}
#endregion
