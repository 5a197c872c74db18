using System;

namespace Selvivik.TellMeMore.Web.Common
{
    [Serializable]
    public enum NavigationType
    {
        /// <summary>
        /// The order of the members matters because the enum is serializable.
        /// </summary>
        HistoryPoint,
        Exercise,       // it's the same of activity
        Activity,
        Scene,
        Business
    }
}
