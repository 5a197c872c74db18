using System;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts {
    
    /// <summary>
    /// Handles the set of Hosts handled by a Tutor.
    /// </summary>
    public class BoTutorHost : BoAttachmentsListFeature<Tutor, Host>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoTutorHost"/> class.
        /// </summary>
        /// <param name="tutorData">The tutor's business data.</param>
        public BoTutorHost(Tutor tutorData) : base(tutorData) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoTutorHost"/> class.
        /// </summary>
        /// <param name="tutorId">The tutor's id.</param>
        public BoTutorHost(SelvivikId tutorId) : base(tutorId) { }

        /// <summary>
        /// Gets the id of the main host of a tutor.
        /// </summary>
        /// <param name="tutorId">The tutor's id.</param>
        /// <returns>The id of the tutor's main host.</returns>
        /// <exception cref="InvalidTutorIdException">
        /// Thrown if the tutor's id is invalid.
        /// </exception>
        public static SelvivikId GetMainHostId(SelvivikId tutorId)
        {
            // Exceptions are translated in a fixed order: a missing record becomes
            // InvalidTutorIdException, any other data-access failure becomes
            // DataSourceAccessException, and business exceptions pass through unchanged. Anything
            // else is wrapped in BusinessException. DataAccessRecordNotFoundException must be
            // caught before DataAccessException, or the more specific mapping is never reached.
            try
            {
                return DaHostFactory.CreateFactory().GetDefaultHostIdOfTutor(tutorId);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                // A missing record here means the tutor id does not match any tutor that has a
                // default host.
                throw new InvalidTutorIdException(tutorId, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (BusinessException)
            {
                // This rethrow is placed before the general catch so that a business exception is
                // not wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Gets the main host of a tutor.
        /// </summary>
        /// <param name="tutorId">The tutor's id.</param>
        /// <returns>The tutor's main host.</returns>
        /// <exception cref="InvalidTutorIdException">
        /// Thrown if the tutor's id is invalid.
        /// </exception>
        public static Host GetMainHost(SelvivikId tutorId)
        {
            // Uses the same exception mapping as GetMainHostId, but returns the full Host data
            // instead of only its id.
            try
            {
                return DaHostFactory.CreateFactory().GetDefaultHostOfTutor(tutorId);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidTutorIdException(tutorId, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Reads the tutor's data using a <see cref="BoTutor"/> instance.
        /// </summary>
        /// <returns>The tutor's BusinessData.</returns>
        protected override Tutor ReadDataWithBoCrud()
        {
            // Loads the tutor's business data through BoTutor, which reads it by the id this
            // feature was built with.
            return new BoTutor(Id).Data;
        }

        /// <summary>
        /// Reads the list of Hosts handled by a Tutor.
        /// </summary>
        /// <exception cref="InvalidTutorIdException">
        /// Thrown if the tutor's id is invalid.
        /// </exception>
        public override void ReadList()
        {
            try
            {
                // The list is replaced with whatever the data layer returns for this tutor id.
                InitListOfData(DaHostFactory.CreateFactory().GetHostListByTutor(Id));
            }
            catch (DataAccessRecordNotFoundException e)
            {
                // The data layer reports an unknown tutor as a missing record, so callers receive
                // InvalidTutorIdException.
                throw new InvalidTutorIdException(Id, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Attaches a host to a tutor.
        /// </summary>
        /// <param name="tutorId">The tutor's id.</param>
        /// <param name="host">The BusinessData of the host to attach.</param>
        /// <exception cref="ExtraHostAlreadyAttachedToTutorException">
        /// Thrown if the host is already attached to the tutor.
        /// </exception>
        protected override void AttachItem(SelvivikId tutorId, Host host)
        {   
            try
            {
                // The link is stored as an actor/object pair from the tutor id to the host id.
                DaUserAccountFactory.CreateFactory().InsertActorObject(tutorId, host.Id);
            }
            catch (DataAccessException e)
            {
                // Every data-access failure is reported as "already attached", so a connection
                // fault also surfaces as this exception.
                throw new ExtraHostAlreadyAttachedToTutorException(host.Id, tutorId, null, e);
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Detaches a host in a tutor's LOH.
        /// </summary>
        /// <param name="tutorId">The tutor's id.</param>
        /// <param name="hostId">The host's id.</param>
        /// <remarks>
        /// <para>The Host data is not deleted: this does not delete the Host from
        /// the solution; for example, the host can still be assigned to a group
        /// and its performances are not lost.</para>
        /// </remarks>
        /// <exception cref="ExtraHostNotAttachedToTutorException">
        /// Thrown if the host is not attached to the tutor.
        /// </exception>
        protected override void DetachItem(SelvivikId tutorId, SelvivikId hostId)
        {
            try
            {
                // Only the tutor-host link row is removed.
                DaUserAccountFactory.CreateFactory().DetachActorObject(tutorId, hostId);
            }
            catch (DataAccessException e)
            {
                // Every data-access failure is reported as "not attached", whatever its actual
                // cause.
                throw new ExtraHostNotAttachedToTutorException(hostId, tutorId, null, e);
            }
            catch (Exception e)
            {
                throw new BusinessException(null, e);
            }
        }
    }
}
