/*
 * Text writing directions; Horizontal is another name for LeftToRight, value zero.
 */
using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    [Serializable]
    public enum TextOrientation
    {
        LeftToRight,

        RightToLeft,

        TopToBottom,

        BottomToTop,

        TopLeftToBottomRight,

        TopRightToBottomLeft,

        BottomLeftToTopRight,

        BottomRightToTopLeft,
        /// <summary>
        /// An alias, not a new value: it compares equal to LeftToRight.
        /// </summary>
        Horizontal = LeftToRight,
    }
}
