/*
 * Exposes a solution's administrators as a deletable list feature. The owner is a Solution and the
 * items are SolutionAdministrator records. The owner can be supplied as loaded data or as an id.
 * When only the id is known, the Solution is fetched through ReadDataWithBoCrud. Each
 * administrator record handed to ConstructBoCrud is wrapped in its own BoSolutionAdministrator
 * business object.
 */
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.SolutionAdministrators
{
    /// <summary>
    /// This class describes and implements operations over Solution's administrators.
    /// </summary>
    public class BoSolutionSolutionAdministrators : BoDeletableListFeature<Solution, SolutionAdministrator>
    {
        /// <summary>
        /// Builds BoSolutionSolutionAdministrators from the specified solution data.
        /// </summary>
        /// <param name="solutionData">The solution data.</param>
        public BoSolutionSolutionAdministrators(Solution solutionData)
            : base(solutionData)
        {
        }

        /// <summary>
        /// Builds BoSolutionSolutionAdministrators from the specified solution identifier.
        /// </summary>
        /// <param name="solutionId">The solution identifier.</param>
        public BoSolutionSolutionAdministrators(SelvivikId solutionId)
            : base(solutionId)
        {
        }

        /// <summary>
        /// Reads the current data using BO CRUD facilities.
        /// </summary>
        /// <returns></returns>
        protected override Solution ReadDataWithBoCrud()
        {
            // Loads the owning Solution by building a BoSolution from this feature's Id and taking
            // its Data, so reading follows the same path and raises the same exceptions as a
            // standalone BoSolution load.
            return new BoSolution(Id).Data;
        }

        /// <summary>
        /// This method is not implemented.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public override void ReadList()
        {
            throw new NotImplementedException("ReadList");
        }

        /// <summary>
        /// Constructs the B O CRUD.
        /// </summary>
        /// <param name="businessData">The business data.</param>
        /// <returns></returns>
        protected override BoCrud<SolutionAdministrator> ConstructBoCrud(SolutionAdministrator businessData)
        {
            // Wraps the SupportTechnician-free record already in hand, building the
            // BoSolutionAdministrator from data rather than from an id, so no extra read by id is
            // made here.
            return new BoSolutionAdministrator(businessData);
        }
    }
}
