namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Represent different type of draganddropfield
    /// Control means the whole control can be dragged, while the Item
    /// can only be dropped on it. First, Middle and Last, is the minor
    /// nunace of Item, of course it itself is Item.
    /// </summary>
    public enum DragAndDropPanelFieldType
    {
        /// <summary>
        /// ItemFirst, ItemMiddle and ItemLast are still Item variants, differing only by position.
        /// </summary>
        Control, Item, ItemFirst, ItemMiddle, ItemLast, ItemInnerMiddle
    }
}
