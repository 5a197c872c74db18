using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Directions of a word in a letter grid.
    /// </summary>
    [Serializable]
    public enum TextOrientation
    {
        Left = 0,
        Right = 1,
        DownDiag = 2,
        UpperDiag = 3,
        DiagForward = 4,
        DiagBackward = 5,
        UpForward = 6,
        UpBackward = 7
    }
}
#endregion
