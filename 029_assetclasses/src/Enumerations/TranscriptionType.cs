using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of transcriptions of a glossary sound.
    /// </summary>
    [Serializable]
    public enum TranscriptionType
    {
        Transcription = 0
    }
}
#endregion
