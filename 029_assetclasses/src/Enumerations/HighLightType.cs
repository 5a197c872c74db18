using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of highlighted zones of a free dialogue context.
    /// </summary>
    [Serializable]
    public enum HighLightType
    {
        Mouth = 0,
        Body = 1
    }
}
#endregion
