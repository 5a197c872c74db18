using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// Business Object for the learning projects of a Pupil
    /// </summary>
    public class BoPupilLearningProject : BoDeletableListFeature<Pupil, LearningProject>
    {
        #region Constructors

        /// <summary>
        /// BoPupilLearningProject constructor
        /// </summary>
        /// <param name="pupilData">The pupil data to be attached to the BO</param>
        public BoPupilLearningProject(Pupil pupilData) :
            base(pupilData)
        { }

        /// <summary>
        /// BoPupilLearningProject constructor
        /// </summary>
        /// <param name="id">The ID of the pupil to be attached to the BO</param>
        public BoPupilLearningProject(SelvivikId id) :
            base(id)
        { }

        #endregion


        #region Public methods

        /// <summary>
        /// Throws instead of returning null when the pupil has no project for the discipline.
        /// </summary>
        public LearningProject GetLearningProjectForDiscipline(SelvivikId disciplineId)
        {
            LearningProject learningProject = GetLearningProjectOrNullForDiscipline(disciplineId);
            if (learningProject == null)
            {
                throw new InvalidDisciplineIdException(disciplineId, "this pupil does not learn that discipline");
            }
            return learningProject;
        }

        public bool PupilLearnsDiscipline(SelvivikId disciplineId)
        {
            return GetLearningProjectOrNullForDiscipline(disciplineId) != null;
        }

        #endregion

        #region Overriden methods from BoDeletableListFeature

        protected override Pupil ReadDataWithBoCrud()
        {
            return new BoPupil(Id).Data;
        }

        /// <summary>
        /// Read the list of learning projects for a pupil from database
        /// </summary>
        public override void ReadList()
        {
            try
            {
                InitListOfData(DaLearningProjectFactory.CreateFactory().SelectAllByPupilId(Id));
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                // A missing record is reported as an invalid pedagogic group id, carrying the
                // pupil id.
                throw new InvalidPedagogicGroupIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Construct the business object for the business data
        /// </summary>
        /// <param name="businessData">The business data to be attached to the BO</param>
        /// <returns>The constructed business object</returns>
        protected override BoCrud<LearningProject> ConstructBoCrud(LearningProject businessData)
        {
            return new BoLearningProject(businessData);
        }

        #endregion

        #region Local methods

        /// <summary>
        /// Returns the first learning project whose discipline matches, or null when there is none.
        /// </summary>
        private LearningProject GetLearningProjectOrNullForDiscipline(SelvivikId disciplineId)
        {
            foreach (LearningProject learningProject in ListOfData)
            {
                if (learningProject.DisciplineId.Equals(disciplineId))
                {
                    return learningProject;
                }
            }
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new collection on every get, one entry per learning project; duplicate
        /// disciplines are kept.
        /// </summary>
        public Collection<SelvivikId> DisciplineIds
        {
            get
            {
                var ids = new Collection<SelvivikId>();
                foreach (var learningProject in ListOfData)
                {
                    ids.Add(learningProject.DisciplineId);
                }
                return ids;
            }
        }

        #endregion
    }
}
