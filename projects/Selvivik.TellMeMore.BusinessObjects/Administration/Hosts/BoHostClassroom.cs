/*
 * Treats the classrooms of one host as a deletable list. ReadDataWithBoCrud loads the owning host
 * through BoHost, and ConstructBoCrud wraps a Classroom in a BoClassroom so the item can be
 * handled through the BoCrud<Classroom> interface.
 */
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public class BoHostClassroom : BoDeletableListFeature<Host, Classroom>
    {
        public BoHostClassroom(Host hostData)
            : base(hostData)
        {
        }

        public BoHostClassroom(SelvivikId id)
            : base(id)
        {
        }

        protected override Host ReadDataWithBoCrud()
        {
            return (new BoHost(Id)).Data;
        }

        protected override BoCrud<Classroom> ConstructBoCrud(Classroom businessData)
        {
            return new BoClassroom(businessData);
        }

        public override void ReadList()
        {
            throw new NotImplementedException("BoHostClassroom.ReadList");
        }
    }
}
