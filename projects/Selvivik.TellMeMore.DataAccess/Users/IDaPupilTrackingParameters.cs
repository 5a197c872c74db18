/*
 * Data access for pupil tracking parameters: the shared access, reader and transaction contracts
 * plus an Add that ties the parameters to a tutor id.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaPupilTrackingParameters :
		IDaDataAccess<PupilTrackingParameters>, IDaDataReader<PupilTrackingParameters>, IDaTransaction
		{
			void Add(PupilTrackingParameters pupilTrackingParameters, SelvivikId tutorId);
		}
}
