using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// Manage the learning projetcs of the classroom, it attachs and detach attachments.
    /// </summary>
    public class BoClassroomLearningProject : BoAttachmentsListFeature<Classroom, LearningProject>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoClassroomLearningProject"/> class.
        /// </summary>
        /// <param name="classroomData">The classroom data.</param>
        public BoClassroomLearningProject(Classroom classroomData) : base(classroomData)
        {
            // The id is set again from the data after the base constructor.
            Id = classroomData.Id;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="BoClassroomLearningProject"/> class.
        /// </summary>
        /// <param name="id">The id of classroom.</param>
        public BoClassroomLearningProject(SelvivikId id) : base(id)
        {}


        /// <summary>
        /// Reads the data of the classroom given the id of the classroom given in constructor.
        /// </summary>
        /// <returns></returns>
        protected override Classroom ReadDataWithBoCrud()
        {
            // Reading goes through BoClassroom so the classroom is loaded by its id.
            BoClassroom boc = new BoClassroom(Id);
            return boc.Data;
        }

        /// <summary>
        /// Reading the list of attached LearningProjects is not supported.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public override void ReadList()
        {
            // Any attempt to list learning projects throws, so callers must not rely on this list.
            throw new NotImplementedException("ReadList");
        }

        /// <summary>
        /// Attaches the item.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="child">The child.</param>
        /// <exception cref="NotImplementedException"></exception>
        protected override void AttachItem(SelvivikId parent, LearningProject child)
        {
            // Attach and detach both throw, so this feature cannot change the classroom's learning
            // projects.
            throw new NotImplementedException("BoClassroomLearningProjects.AttachItem.");
        }

        /// <summary>
        /// Detaches the item.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="child">The child.</param>
        /// <exception cref="NotImplementedException"></exception>
        protected override void DetachItem(SelvivikId parent, SelvivikId child)
        {
            throw new NotImplementedException("BoClassroomLearningProjects.DetachItem.");
        }
    }
}
