/*
 * Finds which actor roles a user account holds and the actor id attached to each. ActorIds is
 * filled lazily on first access by querying the data layer once per ActorType value. The result is
 * cached for the life of the instance, so later GetActorId, UserIsActor and RemoveIfEmpty calls
 * reuse it without further queries. The account data itself is loaded through BoUserAccount when
 * the base feature asks for it.
 */
using System;
using System.Collections.Generic;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles
{

    /// <summary>
    /// Business object base class for user with an actor role.
    /// </summary>
    public class BoUserAccountActor : BoFeature<UserAccount>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="BoUserAccountActor"/> class.
        /// </summary>
        /// <param name="userAccount">The user account.</param>
        public BoUserAccountActor(UserAccount userAccount) : base(userAccount)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoUserAccountActor"/> class.
        /// </summary>
        /// <param name="userAccountId">The User Id .</param>
        public BoUserAccountActor(SelvivikId userAccountId) : base(userAccountId)
        {
        }

        /// <summary>
        /// Null until ActorIds is first read, and set back to null when a data-access failure
        /// aborts the fill.
        /// </summary>
        private Dictionary<ActorType, SelvivikId> _actorIds;

        /// <summary>
        /// The dictionary associating ActorType with the actor Id.
        /// </summary>
        public Dictionary<ActorType, SelvivikId> ActorIds
        {
            get
            {
                if (_actorIds == null)
                {
                    // The dictionary must be assigned before the loop. GetActorIdFromDal adds to
                    // it through the ActorIds property, and with the field still null that call
                    // would re-enter this getter recursively.
                    _actorIds = new Dictionary<ActorType, SelvivikId>();
                    Array actorsValues = Enum.GetValues(typeof (ActorType));
                    foreach (ActorType actorType in actorsValues)
                    {
                        try
                        {
                            GetActorIdFromDal(actorType);
                        }
                        catch (DataAccessException daException)
                        {
                            // Clearing the cache means a partly filled dictionary is never
                            // returned, and the next access retries every actor type.
                            _actorIds = null;
                            throw new DataSourceAccessException("Problem while reading actor ids.", daException);
                        }
                        catch (Exception)
                        {
                            // This user is not of this kind of actor.
                            // Do nothing but continue until all actor types have been evaluated
                        }
                    }
                }
                return _actorIds;
            }
        }

        /// <summary>
        /// Gets the actor Id for the specified user and actor type.
        /// </summary>
        /// <param name="userAccountId">The user account Id.</param>
        /// <param name="typeOfActor">The type of actor that we are seeking the Id.</param>
        /// <returns>The actor Id.</returns>
        /// <exception cref="BadTypeOfUserException"/>
        /// <exception cref="DataSourceAccessException"/>
        public static SelvivikId GetActorId(SelvivikId userAccountId, ActorType typeOfActor)
        {
            return new BoUserAccountActor(userAccountId).GetActorId(typeOfActor);
        }

        /// <summary>
        /// Gets the actor Id.
        /// </summary>
        /// <param name="typeOfActor">The type of actor.</param>
        /// <returns>The actor Id.</returns>
        /// <exception cref="BadTypeOfUserException"/>
        /// <exception cref="DataSourceAccessException"/>
        public SelvivikId GetActorId(ActorType typeOfActor)
        {
            SelvivikId actorId = SelvivikId.Empty;
            // A role missing from the cache raises BadTypeOfUserException, carrying the account Id
            // and the requested type, rather than returning an empty id.
            if (!ActorIds.TryGetValue(typeOfActor, out actorId))
            {
                throw new BadTypeOfUserException(Id, typeOfActor);
            }
            return actorId;
        }

        /// <summary>
        /// Determines whether this user is an administrator of the specified kind of party
        /// (pedagogic group, host, etc.)
        /// </summary>
        /// <param name="typeOfActor">Kind of party</param>
        /// <returns></returns>
        public bool UserIsActor(ActorType typeOfActor)
        {
            return ActorIds.ContainsKey(typeOfActor);
        }

        /// <summary>
        /// Checks if the user is still an actor.
        /// If it is not the case then it remove itself.
        /// </summary>
        /// <exception cref="DataSourceAccessException"/>
        public void RemoveIfEmpty()
        {
            try
            {
                // Count cannot be negative, so this fires only on an empty dictionary. Whether or
                // not the account was deleted, the instance is then reset and its Id emptied, so
                // it no longer refers to that account afterwards.
                if (ActorIds.Count <= 0)
                {
                    // This user is not an actor.
                    // It is better to delete it to keep a light database
                    new BoUserAccount(Id).Delete();
                }
                ResetData();
                Id = SelvivikId.Empty;               
            }
            catch (DataAccessException daException)
            {
                throw new DataSourceAccessException("Problem while removing actor.", daException);
            }
        }

        private SelvivikId GetActorIdFromDal(ActorType typeOfActor)
        {
            SelvivikId actorId = DaUserAccountFactory.CreateFactory().GetUserActorId(Id, typeOfActor);
            // When the data layer returns a null id, no entry is added for that type. A role
            // counts only when the lookup yields an id.
            if (actorId != null)
            {
                ActorIds.Add(typeOfActor, actorId);
            }
            return actorId;
        }

        /// <summary>
        /// Reads the current data using BO CRUD facilities.
        /// </summary>
        /// <returns></returns>
        protected override UserAccount ReadDataWithBoCrud()
        {
            // Loads the account through BoUserAccount by this feature's Id, so read failures
            // surface as that class's exceptions.
            return new BoUserAccount(Id).Data;
        }

        
    }
}
