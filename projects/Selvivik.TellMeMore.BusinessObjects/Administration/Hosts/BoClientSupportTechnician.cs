/*
 * Links a client, as host, to its support technicians as attachable items. When built from a
 * client record, it also copies that record's id into Id. ReadDataWithBoCrud then loads the client
 * through a BoClient built from that Id, the same way as when the object is built from an id
 * alone.
 */
namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
    using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
    using Selvivik.Types;

    public class BoClientSupportTechnician : BoAttachmentsListFeature<Client, SupportTechnician>
    {
        public BoClientSupportTechnician(Client clientData)
            : base(clientData)
        {
            // Id is set from the supplied record here, so code that reads Id, such as
            // ReadDataWithBoCrud, uses this client's identifier.
            this.Id = clientData.Id;
        }

        public BoClientSupportTechnician(SelvivikId id)
            : base(id)
        {
        }

        protected override Client ReadDataWithBoCrud()
        {
            return new BoClient(Id).Data;
        }

        public override void ReadList()
        {
            throw new System.NotImplementedException("ReadList");
        }

        protected override void AttachItem(SelvivikId parent, SupportTechnician child)
        {
            throw new System.NotImplementedException("BoClientSupportTechnician.AttachItem.");
        }

        protected override void DetachItem(SelvivikId parent, SelvivikId child)
        {
            throw new System.NotImplementedException("BoClientSupportTechnician.DetachItem");
        }
    }
}
