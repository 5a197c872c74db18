/*
 * Ties the tutor pools of one host to the deletable-list base. ConstructBoCrud wraps a TutorPool
 * in a BoTutorPool, and ReadDataWithBoCrud loads the owning host by constructing a BoHost from
 * this object's Id and taking its Data.
 */
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public class BoHostTutorPool : BoDeletableListFeature<Host, TutorPool>
    {
        public BoHostTutorPool(Host host)
            : base(host)
        {
        }

        public BoHostTutorPool(SelvivikId id)
            : base(id)
        {
        }

        protected override BoCrud<TutorPool> ConstructBoCrud(TutorPool businessData)
        {
            return new BoTutorPool(businessData);
        }

        public override void ReadList()
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }

        protected override Host ReadDataWithBoCrud()
        {
            return (new BoHost(Id)).Data;
        }
    }
}
