using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;
using System;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// This class manages the group of pupils data and functions.
    /// </summary>
    public sealed class BoClassroom : BoCrud<Classroom>
    {
        /// <summary>
        /// Initializes a new instance of the classroom business object.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="classroomName">Name of the classroom.</param>
        /// <param name="classroomDescription">The classroom description.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        public BoClassroom(SelvivikId hostId, string classroomName, string classroomDescription, SelvivikId disciplineId)
        {
            // An empty id marks a new record; the classroom starts active and gets its real id
            // from the data source in Create.
            Data = new Classroom(SelvivikId.Empty, true, disciplineId, classroomName, classroomDescription);

            // Create runs before the parent id is set, so it cannot see the host id.
            Create();

            // The host id is only kept on this object after the classroom has been stored.
            ParentEntityDataId = hostId;
        }

        /// <summary>
        /// Initializes a new instance of the BoClassroom class and attaches the data from id given in parameter.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public BoClassroom(SelvivikId id) : base(id)
        {
        }



        /// <summary>
        /// Initialize the Boclassroom to get access routines on classroom properties
        /// </summary>
        /// <param name="classroom"></param>
        public BoClassroom(Classroom classroom) : base(classroom)
        {
        }

        /// <summary>
        /// Calls the Data Access Object to apply the classroom given in parameter to the data source
        /// </summary>
        /// <param name="classroomActive"></param>
        /// <param name="classroomName"></param>
        /// <param name="classroomDescription"></param>
        /// <param name="disciplineId"></param>
        public void Update(bool? classroomActive, string classroomName, string classroomDescription, SelvivikId disciplineId)
        {
            // Each null argument leaves the current value untouched; only non-null values are
            // copied before the single Update call.
            if (classroomActive != null)
            {
                Data.Active = classroomActive.Value;
            }

            if (classroomName != null)
            {
                Data.Name = classroomName;
            }

            if (classroomDescription != null)
            {
                Data.Description = classroomDescription;
            }

            // A null discipline id keeps the current discipline.
            if (disciplineId != null)
            {
                Data.DisciplineId = disciplineId;
            }

            Update();
        }

        /// <summary>
        /// Creates the classroom in the system Core data source according to the current boClassroom Data.
        /// The precondition is that no unattached classroom  exists in the source with the same Id.
        /// </summary>
        protected override void Create()
        {
            // Add is expected to fill in Data.Id, which is then copied to the business object.
            DaClassroomFactory.CreateFactory().Add(Data);

            Id = Data.Id;
        }

        /// <summary>
        /// Reads the classroom from the source according to the current boClassroom Id.
        /// </summary>
        protected override void Read()
        {
            Data = DaClassroomFactory.CreateFactory().LoadById(Id);
        }

        /// <summary>
        /// Update the classroom in the source according to the current boClassroom Data.
        /// Changeable data are Name and Description.
        /// The precondition is that an unattached Classroom instance exists in the source 
        /// with the same Id as the current instance (ie. the data of Classroom in the source are overridden by the data of boClassroom current Instance.
        /// The instance should be created before by calling Read.
        /// </summary>
        protected override void Update()
        {
            DaClassroomFactory.CreateFactory().Change(Data);
        }

        /// <summary>
        /// Delete the classroom in the source according to the current boClassroom Data.
        /// No precondition: Delete the classroom with the same Id as the current boClassroom instance,
        /// or does nothing if the classroom doesn't exist.
        /// </summary>
        public override void Delete()
        {
            // Only the classroom row is removed here; no attached items are deleted first.
            DaClassroomFactory.CreateFactory().Delete(Id);
        }

        /// <summary>
        /// Determines whether [can be deleted].
        /// </summary>
        /// <returns></returns>
        public override bool CanBeDeleted()
        {
            // Any caller checking before deletion gets an exception instead of an answer.
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
