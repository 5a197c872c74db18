/*
 * Wraps an HRManager record as a BoCrud business object. Its three constructors match the base
 * class ones for a new record, an existing id or already-loaded data, and the persistence and
 * deletion hooks are the overrides the base type requires. The parameterless constructor runs
 * Create itself, so building a new manager and persisting it happen in one step.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{

    public sealed class BoHRManager : BoCrud<HRManager>
    {
        // @Category(SetUp)
        #region Constructors
        public BoHRManager()
        {
            Create();
        }

        public BoHRManager(SelvivikId id)
            : base(id)
        {
        }

        public BoHRManager(HRManager hrManager)
            : base(hrManager)
        {
        }
        #endregion
        // @EndCategory

        // @Category(Business)
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        public void Update(bool unused)
        {
            // The flag only gives this public overload a signature distinct from the protected
            // parameterless Update override, which it calls; its value is never read.
            Update();
        }
        // @EndCategory

        // @Category(Persistence)
        protected override void Create()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        protected override void Read()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        protected override void Update()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public override void Delete()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
        // @EndCategory

        // @Category(Business)
        public override bool CanBeDeleted()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }
        // @EndCategory
    }
}
