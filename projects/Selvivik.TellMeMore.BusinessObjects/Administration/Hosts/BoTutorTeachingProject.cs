using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts {
    
    /// <summary>
    /// Handles the teaching projects of a tutor.
    /// </summary>
    public class BoTutorTeachingProject : BoDeletableListFeature<Tutor, TeachingProject> {
        /// <summary>
        /// Filled lazily on the first read of DisciplineIds and never rebuilt afterwards, so it
        /// reflects ListOfData as it was at that moment.
        /// </summary>
        private Collection<SelvivikId> _disciplineIds;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoTutorTeachingProject"/> class.
        /// </summary>
        /// <param name="tutorData">Tutor's business data.</param>
        public BoTutorTeachingProject(Tutor tutorData) : base(tutorData) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoTutorTeachingProject"/> class.
        /// </summary>
        /// <param name="id">Tutor's id.</param>
        public BoTutorTeachingProject(SelvivikId id) : base(id) { }

        /// <summary>
        /// Returns the teaching project for a given discipline.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>The corresponding teaching project.</returns>
        /// <exception cref="InvalidDisciplineIdException">
        /// Thrown if the discipline id is invalid for the the tutor or 
        /// does not identify the discipline taught in any teaching project of the tutor.
        /// </exception>
        public TeachingProject GetTeachingProjectForDiscipline(SelvivikId disciplineId)
        {
            // A linear scan of the teaching projects; the first project whose discipline matches
            // is the one returned.
            TeachingProject teachingProject = GetTeachingProjectOrNullForDiscipline(disciplineId);

            // A null result means no teaching project of this tutor has the discipline, so it is
            // turned into an exception.
            if (teachingProject == null)
            {
                throw new InvalidDisciplineIdException(disciplineId, "this tutor does not teach that discipline");
            }

            return teachingProject;
        }

        /// <summary>
        /// Returns a boolean telling if the tutor teaches a given discipline.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>
        /// <para>true if the tutor teaches the discipline</para>
        /// <para>false otherwise</para>
        /// </returns>
        public bool TutorTeachesDiscipline(SelvivikId disciplineId)
        {
            // Uses the same lookup as GetTeachingProjectForDiscipline, but answers false instead
            // of throwing.
            return (GetTeachingProjectOrNullForDiscipline(disciplineId) != null);
        }

        /// <summary>
        /// Gets the collection of discipline ids with which the tutor is associated.
        /// </summary>
        /// <returns>
        /// A Collection of SelvivikId instances.
        /// </returns>
        public Collection<SelvivikId> DisciplineIds
        {
            get
            {
                // The collection is built on the first access only; if ListOfData changes after
                // that, this cached copy is not updated.
                if (_disciplineIds == null)
                {
                    _disciplineIds = new Collection<SelvivikId>();
                    foreach (TeachingProject teachingProject in ListOfData)
                    {
                        // One id is added per teaching project, so a discipline shared by two
                        // projects appears twice.
                        _disciplineIds.Add(teachingProject.DisciplineId);
                    }
                }
                return _disciplineIds;
            }
        }

        /// <summary>
        /// Reads the tutor's data using a <see cref="BoTutor"/> instance.
        /// </summary>
        /// <returns>The tutor's BusinessData.</returns>
        protected override Tutor ReadDataWithBoCrud()
        {
            return new BoTutor(Id).Data;
        }

        /// <summary>
        /// Reads the list of teaching project of a tutor.
        /// </summary>
        public override void ReadList()
        {
            // Replaces the list with the teaching projects stored for this tutor id.
            InitListOfData(DaTeachingProjectFactory.CreateFactory().SelectByTutorId(Id));
        }

        /// <summary>
        /// Constructs a BoCrud instance with corresponding data.
        /// </summary>
        /// <param name="businessData">Business data.</param>
        /// <returns>
        /// A <see cref="BoTeachingProject"/> instance.
        /// </returns>
        protected override BoCrud<TeachingProject> ConstructBoCrud(TeachingProject businessData)
        {
            // Each item is wrapped in a BoTeachingProject, which supports deletion of individual
            // projects.
            return new BoTeachingProject(businessData);
        }

        /// <summary>
        /// Gets the teaching project for a given discipline.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>
        /// The teaching project associated with the DisciplineId.<br />
        /// Returns null if the discipline is not taught by the tutor.
        /// </returns>
        private TeachingProject GetTeachingProjectOrNullForDiscipline(SelvivikId disciplineId)
        {   
            foreach (TeachingProject teachingProject in ListOfData)
            {
                // Ids are compared with Equals, so two ids with the same value match even if they
                // are different instances.
                if (teachingProject.DisciplineId.Equals(disciplineId))
                {
                    return teachingProject;
                }
            }
            // Null is reserved for "not taught"; the public callers turn it into either false or
            // an exception.
            return null;
        }


        /// <summary>
        /// Returns the disciplines taught by a given tutor.
        /// </summary>
        /// <returns>
        /// Disciplines.
        /// </returns>
        public Collection<Discipline> GetTaughtDisciplineOfTutorWithName()
        {
            // The result keeps the order of the full discipline list, not the order of the
            // teaching projects.
            Collection<Discipline> disciplines = BoDiscipline.GetAllAvailableDisciplines();
            Collection<Discipline> teachedDisciplines = new Collection<Discipline>();

            foreach (Discipline discipline in disciplines)
            {
                foreach (TeachingProject tp in ListOfData)
                {
                    // There is no break after a match, so a discipline found in two projects is
                    // added twice.
                    if (tp.DisciplineId.Equals(discipline.Id))
                    {
                        teachedDisciplines.Add(discipline);
                    }
                }
            }
            return teachedDisciplines;
        }
    }
}
