/*
 * Data access for user accounts and their actor records. It looks users up by name, credentials or
 * e-mail, checks existence, and maps between a user id and its actor id for a given ActorType.
 * Actor ids then key the status and object-link calls.
 */
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	public interface IDaUserAccount :
		IDaDataAccess<UserAccount>, IDaDataReader<UserAccount>, IDaTransaction
	{
		void SaveUserInterfaceLanguage(SelvivikId userId, string interfaceLanguage);
		
		bool UserByTypeExists(SelvivikId userId, ActorType actorType);
		/// <summary>
		/// GetUserActorId maps user to actor and GetUserIdFromActor maps back; both take an
		/// ActorType to pick which actor record is meant.
		/// </summary>
		SelvivikId GetUserActorId(SelvivikId userId, ActorType actorType);
		SelvivikId GetUserIdFromActor (SelvivikId userActorId, ActorType actorType);

		UserAccount GetUserFromUserName(string userName);
		/// <summary>
		/// The overloads differ by arity: two strings select by user name and password, one string
		/// by e-mail.
		/// </summary>
		UserAccount GetUser(string userName, string password);
		UserAccount GetUser(string email);
		
		SelvivikId AddUserInActor (SelvivikId userId, ActorType actor);
		SelvivikId GetActorIdFromUser(SelvivikId userId, ActorType actor);
		SelvivikId InsertActor (SelvivikId userId, ActorType actor);
		void DeleteActor(SelvivikId userId, ActorType actor);
		/// <summary>
		/// Status, object links and the default object are keyed by the actor id, not the user id.
		/// </summary>
		void ChangeActorStatus(SelvivikId userActorId, bool active);
		void DeleteActorObject(SelvivikId userActorId);
		void InsertActorObject(SelvivikId userActorId, SelvivikId objectId);
		bool UserNameExists(string userName);
		bool UserAccountExists(SelvivikId userId);
		void DetachActorObject(SelvivikId userActorId, SelvivikId objectId);
		void SetDefaultObjectForActor(SelvivikId userActorId, SelvivikId objectId);

		int GetUserTimeZoneDifferential(SelvivikId userId);
	}
}
