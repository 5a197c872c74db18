using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Sub-activity types of the content.
    /// </summary>
    [Serializable]
    public enum SubActivityType
    {
        WordAndFunctions = 0
    }
}
#endregion
