/*
 * Binds SupportTechnician data to the generic BoCrud business-object base. The id and data
 * constructors only forward to the base, leaving loading and state handling to it. The
 * parameterless constructor instead calls Create directly. The public Update overload taking a
 * bool lets outside callers reach the protected Update override; the flag plays no part in what
 * happens.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Solutions
{
    /// <summary>
    /// Business object for a support technician.
    /// </summary>
    public sealed class BoSupportTechnician : BoCrud<SupportTechnician>
    {
        #region Constructors

        /// <summary>
        /// Constructs the object with a null Id.
        /// </summary>
        public BoSupportTechnician()
        {
            // Unlike the other two constructors, this one runs Create at once instead of handing
            // an id or data to the base.
            Create();
        }

        /// <summary>
        /// Constructs the object with the specified Id.
        /// </summary>
        /// <param name="id">The Id.</param>
        public BoSupportTechnician(SelvivikId id)
            : base(id)
        {
        }

        /// <summary>
        /// Constructs the object with the specified data.
        /// </summary>
        /// <param name="supportTechnician">The data to associate with the object.</param>
        public BoSupportTechnician(SupportTechnician supportTechnician)
            : base(supportTechnician)
        {
        }
        #endregion
        
        #region Interface - internal methods
          
        /// <summary>
        /// Updates the object state into the system from Data.Not yet implemented.
        /// </summary>
        /// <param name="unused">Not yet implemented.</param>
        /// <exception cref="NotImplementedException"></exception>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters",
            Justification = "Not yet implemented.")]
        public void Update(bool unused)
        {
            // The bool argument is ignored and this simply forwards to the protected override
            // below, so any change in update behaviour belongs there rather than here.
            Update();
        }
        #endregion

        #region Support BoCrud<SupportTechnician>

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        protected override void Create()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Loads the object state from he system, based on the Id.
        /// </summary>
        protected override void Read()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Updates the object state into the system.
        /// </summary>
        protected override void Update()
        {
            throw new NotImplementedException("The method or operation is not implemented.");

        }

        /// <summary>
        /// Deletes the object from the system.
        /// </summary>
        public override void Delete()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// States if this object can be deleted.
        /// </summary>
        /// <returns></returns>
        public override bool CanBeDeleted()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion
    }
}
