/*
 * Serializable enumeration of eight named placement positions, such as LeftBottom and RightTop.
 */
using System;
namespace Selvivik.Web.WebControls
{
    [Serializable]
    public enum BerthPosition
    {
        LeftBottom, RightTop, LeftTop, RightBottom, Left, Below, AboveRightAlign, Bottom
    }
}
