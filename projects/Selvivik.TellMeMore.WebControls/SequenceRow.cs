/*
 * A serializable lesson overview row that adds a Duration string.
 */
using System;

namespace Selvivik.TellMeMore.WebControls
{
    [Serializable]
    public class SequenceRow : LessonOverviewRow
    {
        public string Duration
        {
            get;
            set;
        }
    }
}
