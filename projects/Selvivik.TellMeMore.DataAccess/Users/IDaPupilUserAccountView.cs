/*
 * Read-only view contract for pupil user accounts, inheriting the reader and transaction
 * contracts. It offers three queries: by five organisational ids, by the same ids plus an
 * active-state filter, and by tutor and discipline.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaPupilUserAccountView :
		IDaDataReader<PupilUserAccountView>, IDaTransaction
	{
		Collection<PupilUserAccountView> SelectAll(
			SelvivikId hostId, 
			SelvivikId clientId, 
			SelvivikId adminGroupId, 
			SelvivikId pedagogicGroupId, 
			SelvivikId classroomId);
		
		/// <summary>
		/// Takes the same five ids as SelectAll, with an added ActiveStateFilter argument.
		/// </summary>
		Collection<PupilUserAccountView> SelectByFilter(
			SelvivikId hostId, 
			SelvivikId clientId, 
			SelvivikId adminGroupId, 
			SelvivikId pedagogicGroupId, 
			SelvivikId classroomId,
			ActiveStateFilter activeState);

		Collection<PupilUserAccountView> SelectByTutorAndDiscipline(SelvivikId tutorId, SelvivikId disciplineId);
	}
}
