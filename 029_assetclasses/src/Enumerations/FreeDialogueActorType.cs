using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of actors of a free dialogue.
    /// </summary>
    [Serializable]
    public enum FreeDialogueActorType
    {
        MainCharacter = 0,
        Adult = 1,
        Dog = 2,
        OldPeople = 3,
        Student = 4,
        Teenager = 5,
        YoungAdult = 6,
        YoungChild = 7
    }
}
#endregion
