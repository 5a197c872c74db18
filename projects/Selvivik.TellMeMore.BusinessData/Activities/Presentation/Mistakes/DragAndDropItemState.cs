using System.Runtime.Serialization;
using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes
{
    /// <summary>
    /// State shown on an item of a drag and drop exercise; sent to the page as its number.
    /// </summary>
    [Serializable]
    public enum DragAndDropItemState
    {
        None = 0,
        Normal = 1,
        Good = 2,
        Bad = 3,
        Disable = 4,
        DisableRight = 5,
    }
}
