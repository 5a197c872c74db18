using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of information about a character.
    /// </summary>
    [Serializable]
    public enum CharacterInformation
    {
        Name = 0,
        FirstName = 1,
        Role = 2
    }
}
#endregion
