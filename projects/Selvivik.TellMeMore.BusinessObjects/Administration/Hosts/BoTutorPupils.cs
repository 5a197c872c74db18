using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts {
    
    /// <summary>
    /// Handles the set of Pupils managed by a Tutor.
    /// </summary>
    public class BoTutorPupils : BoListFeature<Tutor, Pupil>
    {        
        private SelvivikId _disciplineId;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoTutorPupils"/> class.
        /// </summary>
        /// <param name="tutorData">The tutor's business data.</param>
        /// <param name="disciplineId">The discipline's id.</param>
        public BoTutorPupils(Tutor tutorData, SelvivikId disciplineId) : base(tutorData) {
            // The discipline id is kept alongside the tutor so that the pupil list can be scoped
            // to a single discipline.
            _disciplineId = disciplineId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoTutorPupils"/> class.
        /// </summary>
        /// <param name="tutorId">The tutor's id.</param>
        /// <param name="disciplineId">The discipline's id.</param>
        public BoTutorPupils(SelvivikId tutorId, SelvivikId disciplineId) : base(tutorId) {
            _disciplineId = disciplineId;
        }

        /// <summary>
        /// Gets the discipline id.
        /// </summary>
        public SelvivikId DisciplineId {
            get {
                return _disciplineId;
            }
        }

        /// <summary>
        /// Reads the list of Pupils managed by a Tutor.
        /// </summary>
        public override void ReadList() 
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the tutor's data using a <see cref="BoTutor"/> instance.
        /// </summary>
        /// <returns>The tutor's BusinessData.</returns>
        protected override Tutor ReadDataWithBoCrud() {
            // Loads the tutor's business data through BoTutor, by this feature's id.
            return new BoTutor(Id).Data;
        }
    }
}
