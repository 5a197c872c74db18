using System;
using System.Collections.Generic;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.BusinessData.Tracking.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Tracking.Sequence
{
    /// <summary>
    /// Interface used to access sequence data.
    /// </summary>
    public interface IDaSequence : IDaDataAccess<object>, IDaDataReader<object>, IDaTransaction
    {
        /// <summary>
        /// Builds a <see cref="SequenceTrackingView"/> of all the Sequence in the <see cref="ILevel"/> (identified by <paramref name="levelId"/>) concerning the specified <see cref="ILearningProject"/>.
        /// </summary>
        /// <param name="userId">The pupil identifier on which we want informations.</param>
        /// <param name="disciplineId">The discipline in which the levels exist.</param>
        /// <param name="levelId">The level identifier concerned by the search.</param>
        Dictionary<SelvivikId, SequenceTrackingView> GetSequenceTrackingViews(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId);

        /// <summary>
        /// Gets the sequence tracking.
        /// </summary>
        /// <param name="userId">The pupil identifier.</param>
        /// <param name="disciplineId">The discipline in which the sequence exist.</param>
        /// <param name="sequenceId">The identifier of the sequence for which to retrieve the tracking.</param>
        /// <returns>Returns a SequenceTracking Object</returns>
        TrackingSequence GetSequenceTracking(SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId);

        /// <summary>
        /// Adds a sequence tracking.
        /// </summary>
        /// <param name="userId">The pupil identifier.</param>
        /// <param name="disciplineId">The discipline in which the sequence exist.</param>
        /// <param name="sequenceId">The identifier of the sequence for which to add the tracking.</param>
        /// <returns>
        /// a trackingSequence
        /// </returns>
        TrackingSequence AddSequenceTracking(SelvivikId userId,  SelvivikId disciplineId, SelvivikId sequenceId);

        /// <summary>
        /// Updates the sequence tracking.
        /// </summary>
        /// <param name="userId">The pupil identifier.</param>
        /// <param name="disciplineId">The discipline in which the sequence exist.</param>
        /// <param name="sequenceId">The identifier of the sequence for which to update the tracking.</param>
        /// <param name="trackingSequence">a tracking sequence</param>
        void UpdateSequenceTracking(SelvivikId userId, SelvivikId disciplineId,SelvivikId sequenceId, TrackingSequence trackingSequence);
        /// <summary>
        /// Determines whether [the specified sequence] [is done] for a pupil.
        /// </summary>
        /// <param name="disciplineId">The discipline in which the sequence exist.</param>
        /// <param name="userId">The pupil identifier.</param>
        /// <param name="sequenceId">The sequence identifier.</param>
        /// <returns>returns a boolean true if a Sequence is done for a user and false otherwise</returns>
        /// <exception cref="ArgumentException">The sequence identifier cannot be null.</exception>
        bool SequenceDone(SelvivikId levelId, SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId);

        /// <summary>
        /// Gets the tracking for a user on a particular exercise
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="sequenceId">The sequence identifier.</param>
        /// <returns>A learning item with informations </returns>
        LearningItemTracking GetTrackingOnSequence(SelvivikId userId, SelvivikId disciplineId, SelvivikId sequenceId);

        /// <summary>
        /// Gets the tracking on level.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="levelId">The level identifier.</param>
        /// <returns>Returns a LearningItemTracking</returns>
        LearningItemTracking GetTrackingOnLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId);
    }
}
