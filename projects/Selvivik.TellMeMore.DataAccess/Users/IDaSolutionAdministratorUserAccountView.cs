using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	/// <summary>
	/// Read-only solution administrator account view; it has no write methods.
	/// </summary>
	public interface IDaSolutionAdministratorUserAccountView :
		IDaDataReader<SolutionAdministratorUserAccountView>, IDaTransaction
	{
	}
}
