using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts {
    
    /// <summary>
    /// Handles the lists of hosts attached to a solution.
    /// </summary>
    public class BoSolutionHosts : BoDeletableListFeature<Solution, Host> {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoSolutionHosts" /> class 
        /// with the business data of the parent solution.
        /// </summary>
        /// <param name="solutionData">The business data of the parent solution.</param>
        public BoSolutionHosts(Solution solutionData) : base(solutionData) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoSolutionHosts" /> class
        /// with the id of the parent solution.
        /// </summary>
        /// <param name="solutionId">The id of the parent solution.</param>
        public BoSolutionHosts(SelvivikId solutionId) : base(solutionId) { }

        /// <summary>
        /// Queries the solution's business data.
        /// </summary>
        /// <returns>The solution's business data.</returns>
        protected override Solution ReadDataWithBoCrud()
        {
            // Loads the solution data through BoSolution by this feature's id.
            return new BoSolution(Id).Data;
        }

        /// <summary>
        /// Reads the list of Hosts for a siven Solution.
        /// </summary>
        public override void ReadList()
        {
            throw new NotImplementedException("ReadList");
        }

        /// <summary>
        /// Constructs a <see cref="BoHost"/> instance with a <see cref="Host"/>.
        /// </summary>
        /// <param name="businessData">Business data.</param>
        /// <returns>A <see cref="BoHost"/> instance.</returns>
        protected override BoCrud<Host> ConstructBoCrud(Host businessData)
        {
            // Each item is wrapped in a BoHost, which handles deletion of individual hosts.
            return new BoHost(businessData);
        }
    }
}
