using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts {
    
    /// <summary>
    /// Handles a tutor pool.
    /// </summary>
    public sealed class BoTutorPool : BoCrud<TutorPool> {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoTutorPool"/> class.
        /// </summary>
        public BoTutorPool() {
            Create();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoTutorPool"/> class.
        /// </summary>
        /// <param name="id">The tutor pool id.</param>
        public BoTutorPool(SelvivikId id) : base(id) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoTutorPool"/> class.
        /// </summary>
        /// <param name="tutorPool">The tutor pool business data.</param>
        public BoTutorPool(TutorPool tutorPool) : base(tutorPool) {
        }

        /// <summary>
        /// Updates a tutor pool business data based on the current workflow.
        /// </summary>
        /// <param name="unused">Useless paramter to avoid parameterless overloads.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        public void Update(bool unused) {
            Update();
        }

        /// <summary>
        /// Creates a new tutor pool in the database.
        /// </summary>
        protected override void Create() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Reads the tutor pool from the database and updates the business data.
        /// </summary>
        protected override void Read() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Updates business data to the database.
        /// </summary>
        protected override void Update() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Deletes the tutor pool from the database and clears the business data and Id.
        /// </summary>
        public override void Delete() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Analyzes if a Tutor tutor pool can be deleted.
        /// </summary>
        /// <returns>
        /// <para>TRUE if the Tutor tutor pool can be deleted.</para>
        /// <para>FALSE otherwise.</para>
        /// </returns>
        public override bool CanBeDeleted() {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
    }
}
