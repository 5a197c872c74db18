/*
 * Data access for tutors: the shared access, reader and transaction contracts plus a host-scoped
 * Add, a per-tutor pupil count, a by-host selection and an existence check.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaTutor : IDaDataAccess<Tutor>, IDaDataReader<Tutor>, IDaTransaction
	{
		void Add(Tutor tutor, SelvivikId userId, SelvivikId hostId);
		int CountPupils (SelvivikId tutorId);
		Collection<Tutor> SelectAllByHost(SelvivikId hostId);

		bool TutorExists(SelvivikId tutorId);
	}
}
