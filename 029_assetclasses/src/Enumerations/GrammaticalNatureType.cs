using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of grammatical nature exercises.
    /// </summary>
    [Serializable]
    public enum GrammaticalNatureType
    {
        Natures = 0,
        Functions = 1,
        Tenses = 2
    }
}
#endregion
