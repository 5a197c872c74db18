using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of word association exercises.
    /// </summary>
    [Serializable]
    public enum WordAssociationType
    {
        None = 0,
        English = 1,
        CAT = 2,
        EAT = 3,
        Translation = 4,
        WordGiven = 5
    }
}
#endregion
