using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Status of an answer of a free dialogue.
    /// </summary>
    [Serializable]
    public enum FreeDialogueAnswerStatus
    {
        Bad = 0,
        Good = 1,
        Ok = 2
    }
}
#endregion
