/*
 * Finds and caches the entities that point to one learning project: its pupil, pedagogic group,
 * classroom and teaching project. Each property getter calls ReadThemAll when its own field is
 * null. ReadThemAll fetches every link that is still null, so one read fills all four caches. The
 * setters let a caller supply a link it already holds, and ReadThemAll then leaves that link
 * alone. RemoveAll uses the pedagogic group link to detach it, and BoLearningProject.Delete calls
 * RemoveAll before deleting the record.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// BoLearningProjectBackwardLinks
    /// </summary>
    public class BoLearningProjectBackwardLinks : BoFeature<LearningProject>, IBoBackwardLinks
    {
        #region Private Attributes

        private Pupil _pupilData;
        private PedagogicGroup _pedagogicGroupData;
        private Classroom _classroomData;
        private TeachingProject _teachingProjectData;

        #endregion Private Attributes

        #region Constructors

        public BoLearningProjectBackwardLinks(LearningProject learningProjectData)
            : base(learningProjectData)
        { }

        public BoLearningProjectBackwardLinks(SelvivikId learningProjectId)
            : base(learningProjectId)
        { }

        #endregion Constructors

        #region Non Public Methods

        /// <summary>
        /// Gives the base class the learning project data by building a BoLearningProject from the
        /// id and taking its Data.
        /// </summary>
        protected override LearningProject ReadDataWithBoCrud()
        {
            return new BoLearningProject(Id).Data;
        }

        #endregion Non Public Methods

        #region Public Properties

        /// <summary>
        /// Read-only: unlike the other three links, the pupil cannot be preset by a caller and is
        /// filled only by ReadThemAll.
        /// </summary>
        public Pupil PupilData
        {
            get
            {
                if (_pupilData == null)
                    ReadThemAll();

                return _pupilData;
            }
        }

        public PedagogicGroup PedagogicGroupData
        {
            get
            {
                if (_pedagogicGroupData == null)
                    ReadThemAll();

                return _pedagogicGroupData;
            }
            set
            {
                _pedagogicGroupData = value;
            }
        }

        public Classroom ClassroomData
        {
            get
            {
                if (_classroomData == null)
                    ReadThemAll();

                return _classroomData;
            }
            set
            {
                _classroomData = value;
            }
        }

        public TeachingProject TeachingProjectData
        {
            get
            {
                if (_teachingProjectData == null)
                    ReadThemAll();

                return _teachingProjectData;
            }
            set
            {
                _teachingProjectData = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void ReadThemAll()
        {
            // The pupil lookup is outside any try, so a DataAccessRecordNotFoundException here
            // reaches the caller instead of leaving the field null.
            if (_pupilData == null)
                _pupilData = DaLearningProjectFactory.CreateFactory().GetPupilFromLearningProject(Id);

            try
            {
                // A missing group, classroom or teaching project is tolerated: not-found leaves
                // the field null. Because the getters re-read on null, each later get of such a
                // property calls ReadThemAll again.
                if (_pedagogicGroupData == null)
                    _pedagogicGroupData = DaLearningProjectFactory.CreateFactory().GetPedagogicGroupFromLearningProject(Id);
            }
            catch (DataAccessRecordNotFoundException)
            {
                _pedagogicGroupData = null;
            }

            try
            {
                if (_classroomData == null)
                    _classroomData = DaLearningProjectFactory.CreateFactory().GetClassroomFromLearningProject(Id);
            }
            catch (DataAccessRecordNotFoundException)
            {
                _classroomData = null;
            }

            try
            {
                if (_teachingProjectData == null)
                    _teachingProjectData = DaLearningProjectFactory.CreateFactory().GetTeachingProjectFromLearningProject(Id);
            }
            catch (DataAccessRecordNotFoundException)
            {
                _teachingProjectData = null;
            }
        }

        /// <summary>
        /// Reads the pedagogic group through its getter if needed and detaches the learning project
        /// from it; with no group it does nothing. Classroom and teaching project links are not
        /// touched.
        /// </summary>
        public void RemoveAll()
        {
            if (PedagogicGroupData != null)
                DaPedagogicGroupFactory.CreateFactory().DetachLearningProject(Id, PedagogicGroupData.Id);
        }

        #endregion Public Methods
    }
}
