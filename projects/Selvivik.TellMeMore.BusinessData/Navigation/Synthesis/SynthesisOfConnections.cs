/*
 * Summarizes a learner's connection time: a start-of-learning string, a total learning duration
 * and its split into activity, library and other time, a list of per-week work entries, and a
 * recommended work-time threshold. The constructor fills every member with an empty string, a new
 * TimeSpanView or an empty collection, so none is null after construction unless a setter later
 * assigns null. Nothing here checks that the three split durations add up to the total.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    public class SynthesisOfConnections
    {
        private string _startOfLearning;
	    private TimeSpanView _learningDuration;
        private TimeSpanView _learningDurationInActivities;
        private TimeSpanView _learningDurationInLibrary;
        private TimeSpanView _otherLearningDuration;
        private IList<WorkOnWeekInformation> _weeklyWork;
	    private TimeSpanView _recommendedWorkTimeThreshold;

        public string StartOfLearning
        {
            get { return _startOfLearning; }
            set { _startOfLearning = value; }
        }

        public TimeSpanView LearningDuration
        {
            get { return _learningDuration; }
            set { _learningDuration = value; }
        }

        public TimeSpanView LearningDurationInActivities
        {
            get { return _learningDurationInActivities; }
            set { _learningDurationInActivities = value; }
        }

        public TimeSpanView LearningDurationInLibrary
        {
            get { return _learningDurationInLibrary; }
            set { _learningDurationInLibrary = value; }
        }

        public TimeSpanView OtherLearningDuration
        {
            get { return _otherLearningDuration; }
            set { _otherLearningDuration = value; }
        }

        /// <summary>
        /// Getter only: callers cannot replace the list, but they add, remove and clear
        /// WorkOnWeekInformation entries through it, and those changes land in this instance's
        /// list.
        /// </summary>
        public IList<WorkOnWeekInformation> WeeklyWork
        {
            get { return _weeklyWork; }
        }
        
        public TimeSpanView RecommendedWorkTimeThreshold
        {
            get { return _recommendedWorkTimeThreshold; }
            set { _recommendedWorkTimeThreshold = value; }
        }
        
        public SynthesisOfConnections()
		{
			// Initialization 
		    _startOfLearning = string.Empty;
			_learningDuration = new TimeSpanView();
            _learningDurationInActivities = new TimeSpanView();
            _learningDurationInLibrary = new TimeSpanView();
            _otherLearningDuration = new TimeSpanView();
            // Collection<T> implements IList<T> and is not read-only, which is what lets callers
            // fill the getter-only WeeklyWork list.
            _weeklyWork = new Collection<WorkOnWeekInformation>();
            _recommendedWorkTimeThreshold = new TimeSpanView();
        }
    }
}
