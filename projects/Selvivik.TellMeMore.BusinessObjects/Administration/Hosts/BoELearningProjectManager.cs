/*
 * Business object for an e-learning project manager record, built on BoCrud over
 * ELearningProjectManager. It can be built from an id or from an existing record, and both are
 * handed straight to the BoCrud base. Its Data is what BoELearningProjectManagerClient reads when
 * it needs the manager that hosts its client list.
 */
namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.Types;

    /// <summary>
    /// Business object for an ELP Manager (as a BoCRUD).
    /// </summary>
    public sealed class BoELearningProjectManager : BoCrud<ELearningProjectManager>
    {
        public BoELearningProjectManager()
        {
            this.Create();
        }

        /// <summary>
        /// Hands the identifier to the BoCrud base and does nothing else with Data here.
        /// </summary>
        public BoELearningProjectManager(SelvivikId id)
            : base(id)
        {
        }

        /// <summary>
        /// Hands an existing record to the base. This path makes no Create call, unlike the
        /// parameterless constructor.
        /// </summary>
        public BoELearningProjectManager(ELearningProjectManager eLearningProjectManager)
            : base(eLearningProjectManager)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        public void Update(bool unused)
        {
            Update();
        }

        protected override void Create()
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }

        protected override void Read()
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }

        protected override void Update()
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }

        public override void Delete()
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }

        public override bool CanBeDeleted()
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }
    }
}
