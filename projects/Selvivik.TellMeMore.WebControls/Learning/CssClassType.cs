using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Parts of a word-order item whose class the item reads from its WordOrderPanel by field and
    /// state.
    /// </summary>
    [Serializable]
    public enum CssClassType
    {
        item,
        itemFirst,
        itemMiddle,
        itemInnerMiddle,
        itemLast
    }
}
