using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Data access for classrooms, which are owned by a host.
    /// </summary>
    public interface IDaClassroom : IDaDataAccess<Classroom>,
        IDaDataReader<Classroom>, IDaTransaction
    {
        /// <summary>
        /// Adds a classroom under the given host.
        /// </summary>
        void Add(Classroom classroom, SelvivikId hostId);

        Collection<Classroom> SelectAllByHostId(SelvivikId hostId);

        int CountLearningProjectsInClassroom(SelvivikId classroomId);

        /// <summary>
        /// Tells whether the id refers to a classroom.
        /// </summary>
        bool GroupIsACorrectClassroom(SelvivikId classroomId);

        /// <summary>
        /// Returns the classroom linked to a learning project.
        /// </summary>
        Classroom GetClassroomFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Checks if a given classroom is stored in the system.
        /// </summary>
        /// <param name="classroomId">The classroom we want to check.</param>
        bool ClassroomExists(SelvivikId classroomId);
    }
}
