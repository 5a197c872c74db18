/*
 * Handles the interruption periods of one learning project as a period list built on
 * BoPeriodListFeature, tied to the project either by its id or by its already loaded data.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// BoLearingProjectInterruptions
    /// </summary>
    public class BoLearningProjectInterruptions : BoPeriodListFeature<LearningProject>
    {
        #region Constructors

        public BoLearningProjectInterruptions(SelvivikId learningProjectId)
            : base(learningProjectId)
        { }

        public BoLearningProjectInterruptions(LearningProject learningProject)
            : base(learningProject)
        { }

        #endregion Constructors

        #region Public Methods

        public override void ReadList()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion Public Methods

        #region Non Public Methods

        /// <summary>
        /// Loads the owning learning project's data by constructing BoLearningProject from the id
        /// and taking its Data.
        /// </summary>
        protected override LearningProject ReadDataWithBoCrud()
        {
            return new BoLearningProject(Id).Data;
        }

        /// <summary>
        /// Wraps each Period of the list in a BoPeriod, the CRUD object the list base class works
        /// with.
        /// </summary>
        protected override BoCrud<Period> ConstructBoCrud(Period businessData)
        {
            return new BoPeriod(businessData);
        }

        #endregion Non Public Methods
    }
}
