using System;

using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The object parameter given to the sequence page: the sequence chosen on the learning path
    /// (or the one to continue), with the figures shown in its lesson summary.
    /// </summary>
    [Serializable]
    public class SequenceObjectParameter
    {
        public SelvivikId SequenceId { get; set; }

        public string SequenceTitle { get; set; }

        public SelvivikId LearningPathId { get; set; }

        public SelvivikId DisciplineId { get; set; }

        public PercentView SequencePercentDone { get; set; }

        public TimeSpan SequenceRemainingDuration { get; set; }

        public string SequenceImageUrl { get; set; }
    }
}
