using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    [Serializable]
    public enum LibraryLevel
    {
        /// <summary>
        /// All is the zero value and the default for unset fields.
        /// </summary>
        All,
        Elementary,
        Basic,
        Intermediate,
        Advanced,
        Specialized
    }
}
