/*
 * Data access for solution administrators: the shared access, reader and transaction contracts
 * plus an Add keyed by user id and a count that takes no host or other scope.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaSolutionAdministrator :
		IDaDataAccess<SolutionAdministrator>, IDaDataReader<SolutionAdministrator>, IDaTransaction
	{
		void Add(SolutionAdministrator administrator, SelvivikId userId);
		int CountSolutionAdministrators();
	}
}
