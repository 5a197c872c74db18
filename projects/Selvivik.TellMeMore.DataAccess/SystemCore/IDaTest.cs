using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the test data of a pupil
    /// </summary>
    public interface IDaTest : IDaDataAccess<TestResult>, IDaDataReader<TestResult>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified test.
        /// </summary>
        /// <param name="test">The test.</param>
        /// <param name="userId">The pupil identifier.</param>
        /// <param name="disciplineId"></param>
        void Add(TestResult test, SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Gets the tests for pupil.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="disciplineId"></param>
        /// <returns>Returns the test result Collection</returns>
        Collection<TestResult> GetTestsForUser(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Gets the tests for pupil.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="disciplineId"></param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        Collection<TestResult> GetTestsForUser(SelvivikId userId, SelvivikId disciplineId, TestType type);
    }
}
