/*
 * Aggregates percent done, percent correct, elapsed time and a page count across sequences as
 * plain settable properties. With no constructor, the three view properties start null and
 * PageCount starts at 0, so readers must handle null until a caller sets them; no serialization
 * attributes are applied.
 */
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    public class SynthesisOfAllSequences
    {
        private PercentView _percentDone;
        private PercentView _percentCorrect;
        private TimeSpanView _elapsedTime;
        private int _pageCount;

        public PercentView PercentDone
        {
            get { return _percentDone; }
            set { _percentDone = value; }
        }

        public PercentView PercentCorrect
        {
            get { return _percentCorrect; }
            set { _percentCorrect = value; }
        }

        public TimeSpanView ElapsedTime
        {
            get { return _elapsedTime; }
            set { _elapsedTime = value; }
        }

        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }
    }
}
