/*
 * Library difficulty levels, several of which share the same number.
 */
using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    [Serializable]
    public enum LibraryLevel
    {
        All,
        Elementary,
        Basic,
        Intermediate,
        Advanced,
        Specialized,
        Activity,
        /// <summary>
        /// The first seven names count from zero, so Beginner and Level1 equal Elementary (1), and
        /// LibraryLevel0 to LibraryLevel5 equal All to Specialized, e.g. LibraryLevel3 equals
        /// Intermediate (3).
        /// </summary>
        Beginner = 1,
        Level1 = 1,
        LibraryLevel0 = 0,
        LibraryLevel1 = 1,
        LibraryLevel2 = 2,
        LibraryLevel3 = 3,
        LibraryLevel4 = 4,
        LibraryLevel5 = 5,
    }
}
