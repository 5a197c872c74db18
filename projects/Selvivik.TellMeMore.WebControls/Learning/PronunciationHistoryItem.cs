/*
 * Serializable record of one pronunciation attempt: its score, weak-point text and history
 * position.
 */
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [Serializable]
    public class PronunciationHistoryItem
    {
        public int Score { get; set; }

        public string WeakPointText { get; set; }

        public int HistoryIndex { get; set; }
    }
}
