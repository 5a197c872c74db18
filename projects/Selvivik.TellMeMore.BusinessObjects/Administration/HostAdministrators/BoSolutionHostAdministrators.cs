using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.HostAdministrators {
    
    /// <summary>
    /// Handles the lists of group managers attached to a solution.
    /// </summary>
    public class BoSolutionHostAdministrators : BoDeletableListFeature<Solution, HostAdministrator> {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoSolutionHostAdministrators" /> class.
        /// </summary>
        /// <param name="solutionData">The solution's business data.</param>
        public BoSolutionHostAdministrators(Solution solutionData) : base (solutionData) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="BoSolutionHostAdministrators" /> class.
        /// </summary>
        /// <param name="solutionId">The solution's id.</param>
        public BoSolutionHostAdministrators(SelvivikId solutionId) : base (solutionId) {}

        /// <summary>
        /// Queries the solution's business data.
        /// </summary>
        /// <returns>The solution's business data.</returns>
        protected override Solution ReadDataWithBoCrud() {
            // Loads the solution data through BoSolution by this feature's id.
            return new BoSolution(Id).Data;
        }

        /// <summary>
        /// Reads a list of HostAdministrator for a given solution.
        /// </summary>
        public override void ReadList() {
            try {
                throw new NotImplementedException("SolutionHostAdministrators.ReadList");
            }
            catch (DataAccessException e) {
                throw new DataSourceAccessException(null, e);
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Constructs a <see cref="BoHostAdministrator"/> instance with a <see cref="HostAdministrator"/>.
        /// </summary>
        /// <param name="businessData">Business data.</param>
        /// <returns>A new <see cref="BoHostAdministrator"/> instance.</returns>
        protected override BoCrud<HostAdministrator> ConstructBoCrud(HostAdministrator businessData) {
            // Each item is wrapped in a BoHostAdministrator, which handles deletion of individual
            // items.
            return new BoHostAdministrator(businessData);
        }
    }
}
