using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Usages of an exercise content.
    /// </summary>
    [Serializable]
    public enum UsageType
    {
        CrosswordAudioDiffusion = 0,
        CrosswordTranslation = 1,
        PronunciationSentence = 2
    }
}
#endregion
