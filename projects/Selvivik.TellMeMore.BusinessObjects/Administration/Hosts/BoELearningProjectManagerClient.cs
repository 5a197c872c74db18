/*
 * Links an e-learning project manager, as host, to the clients it manages. Like the
 * client-technician list, it can be built from the manager record, in which case Id is copied from
 * that record, or from an id alone. In both cases the host record is got by building a
 * BoELearningProjectManager from Id and taking its Data.
 */
namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
    using Selvivik.Types;

    /// <summary>
    /// Identifies the clients created/managed by an ELP manager.
    /// </summary>
    public class BoELearningProjectManagerClient : BoAttachmentsListFeature<ELearningProjectManager, Client>
    {
        public BoELearningProjectManagerClient(ELearningProjectManager eLearningProjectManagerData)
            : base(eLearningProjectManagerData)
        {
            // Keeps Id in step with the supplied manager, so ReadDataWithBoCrud resolves the same
            // manager.
            this.Id = eLearningProjectManagerData.Id;
        }

        public BoELearningProjectManagerClient(SelvivikId id)
            : base(id)
        {
        }

        /// <exception cref="BusinessException"/>
        protected override ELearningProjectManager ReadDataWithBoCrud()
        {
            // A new BoELearningProjectManager is created from Id on each call. The record passed
            // to the constructor is not reused here.
            return new BoELearningProjectManager(Id).Data;
        }

        public override void ReadList()
        {
            throw new System.NotImplementedException("ReadList");
        }
        
        protected override void AttachItem(SelvivikId parent, Client child)
        {
            throw new System.NotImplementedException("BoELearningProjectManagerClient.AttachItem.");
        }

        protected override void DetachItem(SelvivikId parent, SelvivikId child)
        {
            throw new System.NotImplementedException("BoELearningProjectManagerClient.DetachItem.");
        }
    }
}
