using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the tests access
    /// </summary>
    public interface IDaTestsAccessParameters : IDaDataAccess<TestsAccessParameters>, IDaDataReader<TestsAccessParameters>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        void Add(TestsAccessParameters parameters, SelvivikId pedagogicGroupId);

        /// <summary>
        /// Deletes the specified specific module parameters.
        /// </summary>
        /// <param name="testsParameterId">The specific module parameters.</param>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        void Delete(SelvivikId testsParameterId, SelvivikId pedagogicGroupId);

        /// <summary>
        /// Changes the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        void Change(TestsAccessParameters parameters, SelvivikId pedagogicGroupId);

        /// <summary>
        /// Loads the tests parameters by identifier for a pedagogic group.
        /// </summary>
        /// <param name="testsParameterId">The tests parameter identifier.</param>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        /// <returns>Return Testes Parameters for a pedagogic group</returns>
        TestsAccessParameters LoadById(SelvivikId testsParameterId, SelvivikId pedagogicGroupId);

        /// <summary>
        /// Loads the tests parameters for a pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group identifier.</param>
        /// <returns>Return test parameters</returns>
        Collection<TestsAccessParameters> LoadByPedagogicGroup(SelvivikId pedagogicGroupId);
    }
}
