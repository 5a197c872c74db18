/*
 * Pairs a Skills value with percent done and percent correct views. The constructor creates both
 * PercentView instances, so only Skill is left at the default value of Skills until set.
 */
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    public class SynthesisOfSkill
    {
        private Skills _skill;
        private PercentView _done;
        private PercentView _correct;

        public Skills Skill
        {
            get { return _skill; }
            set { _skill = value; }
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

        public SynthesisOfSkill()
        {
            // Defaults for Done and Correct
            _done = new PercentView();
            _correct = new PercentView();
        }
    }
}
