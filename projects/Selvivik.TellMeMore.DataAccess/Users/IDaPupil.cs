/*
 * Declares data access for pupils. It pairs the shared access, reader and transaction contracts
 * with an Add taking both a user and a client id, a filtered selection, and reads and writes of
 * pupil options.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaPupil :	IDaDataAccess<Pupil>, IDaDataReader<Pupil>, IDaTransaction
	{
		void Add(Pupil pupil, SelvivikId userId, SelvivikId clientId);
		Pupil GetPupilFromLearningProject(SelvivikId learningProjectId);
		Collection<Pupil> SelectAllByFilter(
			SelvivikId hostId,
			SelvivikId clientId,
			SelvivikId adminGroupId,
			SelvivikId pedagogicGroupId,
			SelvivikId classroomId);
		
		PupilTellMeMoreOptions GetPupilOptions(SelvivikId userId);
		/// <summary>
		/// Options can be read either by user id or through a working-session tracking id, while
		/// ChangePupilOptions writes them back by user id.
		/// </summary>
		PupilTellMeMoreOptions GetPupilOptionsFromTracking(SelvivikId workingSessionTrackingId);
		void ChangePupilOptions(PupilTellMeMoreOptions options, SelvivikId userId);
	}
}
