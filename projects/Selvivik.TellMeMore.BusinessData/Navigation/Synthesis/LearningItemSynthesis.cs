/*
 * Groups a title with elapsed and remaining time views and done and correct percent views for one
 * learning item. The constructor creates empty TimeSpanView and PercentView instances, so the four
 * view properties are non-null until a setter replaces them, while Title starts null. No
 * serialization attributes are applied, unlike several sibling synthesis types.
 */
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    public class LearningItemSynthesis
    {
        private string _title;
        private TimeSpanView _elapsedTime;
        private TimeSpanView _remainingTime;
        private PercentView _done;
        private PercentView _correct;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public TimeSpanView ElapsedTime
        {
            get { return _elapsedTime; }
            set { _elapsedTime = value; }
        }

        public TimeSpanView RemainingTime
        {
            get { return _remainingTime; }
            set { _remainingTime = value; }
        }

        public PercentView Done
        {
            get { return _done; }
            set { _done = value; }
        }

        public PercentView Correct
        {
            get { return _correct; }
            set { _correct = value; }
        }

        public LearningItemSynthesis()
        {
            _elapsedTime = new TimeSpanView();
            _remainingTime = new TimeSpanView();
            _done = new PercentView();
            _correct = new PercentView();
        }
    }
}
