using System;
using Selvivik.Types;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.TellMeMore.Types;
using System.Globalization;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	#region Exceptions
	/// <summary>
	/// Exception thrown when a Host cannot be deleted
	/// </summary>
	[Serializable]
	public class HostCannotBeDeletedException :
		ObjectCannotBeDeletedException
	{
		#region Protected Overrides
		/// <summary>
		/// The base class uses this text to name the kind of object that could not be deleted.
		/// </summary>
		protected override string IdDescription
		{
			get { return "Host"; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="HostCannotBeDeletedException"/> class.
		/// </summary>
		/// <param name="hostId">The host id.</param>
		public HostCannotBeDeletedException(
			SelvivikId hostId) :
			base(hostId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HostCannotBeDeletedException"/> class.
		/// </summary>
		/// <param name="hostId">The host id.</param>
		/// <param name="message">The message.</param>
		public HostCannotBeDeletedException(
			SelvivikId hostId,
			string message) :
			base(hostId, message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HostCannotBeDeletedException"/> class.
		/// </summary>
		/// <param name="hostId">The host id.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public HostCannotBeDeletedException(
			SelvivikId hostId,
			string message,
			Exception innerException) :
			base(hostId, message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HostCannotBeDeletedException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected HostCannotBeDeletedException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
		#endregion
	}

	/// <summary>
	/// Base exception that identifies that something was wrong with the Host/hardware license
	/// </summary>
	[Serializable]
	public class ServiceLicenseException :
		BusinessException
	{
		#region Variables
		/// <summary>
		/// Kept in its own field and written out in GetObjectData, because Exception does not carry
		/// custom fields across a process boundary by itself.
		/// </summary>
		private SelvivikId _serviceId;
		#endregion

		#region Properties
		/// <value>
		/// The identifier of the service that was attempted to be used.
		/// </value>
		public SelvivikId ServiceId
		{
			get { return _serviceId; }
			set { _serviceId = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceLicenseException"/> class.
		/// </summary>
		/// <param name="serviceId">The service.</param>
		public ServiceLicenseException(
			SelvivikId serviceId)
		{
			_serviceId = serviceId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceLicenseException"/> class.
		/// </summary>
		/// <param name="serviceId">The <see cref="P:Selvivik.TellMeMore.BusinessExceptions.ServiceLicenseException.ServiceId"/> that was attempted to be used.</param>
		/// <param name="message">The message.</param>
		public ServiceLicenseException(
			SelvivikId serviceId,
			string message) :
			base(message)
		{
			_serviceId = serviceId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceLicenseException"/> class.
		/// </summary>
		/// <param name="serviceId">The <see cref="P:Selvivik.TellMeMore.BusinessExceptions.ServiceLicenseException.ServiceId"/> that was attempted to be used.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public ServiceLicenseException(
			SelvivikId serviceId,
			string message,
			Exception innerException) :
			base(message, innerException)
		{
			_serviceId = serviceId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceLicenseException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected ServiceLicenseException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
			// The key "ServiceId" must match the name written in GetObjectData; a renamed or
			// missing key makes GetValue throw SerializationException when the exception is
			// rebuilt in the receiving process.
			_serviceId = (SelvivikId)info.GetValue("ServiceId", typeof(SelvivikId));

		}
		#endregion

		#region Overrides
		/// <summary>
		/// Only callers holding the serialization formatter permission may link to this override,
		/// the same demand the base Exception.GetObjectData makes.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// Runs after base.GetObjectData so the base fields are stored first; the key must stay
			// "ServiceId" to match the serialization constructor, or a receiving process cannot
			// rebuild ServiceId.
			info.AddValue("ServiceId", ServiceId, typeof(SelvivikId));
		}
		#endregion
	}

	/// <summary>
	/// Exception thrown when the application was assigned to a host but with a not sufficient number of service licenses
	/// </summary>
	[Serializable]
	public class InsufficientHostServiceLicenseException :
		ServiceLicenseException
	{
		#region Variables
		/// <summary>
		/// Written out in GetObjectData next to the base ServiceId so both ids survive
		/// serialization.
		/// </summary>
		private SelvivikId _hostId;
		#endregion

		#region Properties
		/// <value>
		/// The identifier of the host that the exception was raised for.
		/// </value>
		public SelvivikId HostId
		{
			get { return _hostId; }
			set { _hostId = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="InsufficientHostServiceLicenseException"/> class.
		/// </summary>
		/// <param name="serviceId">The service.</param>
		/// <param name="hostId">The host.</param>
		public InsufficientHostServiceLicenseException(
			SelvivikId serviceId,
			SelvivikId hostId) :
			base(serviceId)
		{
			_hostId = hostId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InsufficientHostServiceLicenseException"/> class.
		/// </summary>
		/// <param name="serviceId">The service.</param>
		/// <param name="hostId">The host.</param>
		/// <param name="message">The message.</param>
		public InsufficientHostServiceLicenseException(
			SelvivikId serviceId,
			SelvivikId hostId,
			string message) :
			base(serviceId, message)
		{
			_hostId = hostId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InsufficientHostServiceLicenseException"/> class.
		/// </summary>
		/// <param name="serviceId">The service.</param>
		/// <param name="hostId">The host.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InsufficientHostServiceLicenseException(
			SelvivikId serviceId,
			SelvivikId hostId,
			string message,
			Exception innerException) :
			base(serviceId, message, innerException)
		{
			_hostId = hostId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InsufficientHostServiceLicenseException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected InsufficientHostServiceLicenseException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
			// Reads the key that GetObjectData below writes; the ServiceId part was already
			// restored by the base serialization constructor, so only HostId is read here.
			_hostId = (SelvivikId)info.GetValue("HostId", typeof(SelvivikId));
		}
		#endregion

		#region Overrides
		public override string Message
		{
			get
			{
				// Both ids are appended after the base text so they survive in logs; a null id
				// prints as "null" rather than throwing. For service 7 and host 3 the suffix reads
				// " [Not enough licences for the service 7 in the host 3]", assuming those ids
				// print as their numbers.
				return base.Message + string.Format(
					NumberFormatInfo.InvariantInfo,
					" [Not enough licences for the service {0} in the host {1}]",
					ServiceId == null ? "null" : ServiceId.ToString(),
					HostId == null ? "null" : HostId.ToString());
			}
		}

		/// <summary>
		/// Keeps the same permission demand as the base override, so a subclass cannot be used to
		/// reach serialization with fewer rights.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// Adds only HostId; ServiceId is already written by the base GetObjectData call above,
			// and adding the same key a second time would make AddValue throw.
			info.AddValue("HostId", _hostId, typeof(SelvivikId));
		}
		#endregion
	}

	/// <summary>
	/// Exception thrown when an Id passed to a Delete/Modify method that uses/can be in db isn`t valid
	/// </summary>
	[Serializable]
	public class InvalidClientIdException :
		InvalidSelvivikIdException
	{
		#region Protected Overrides
		/// <summary>
		/// Tells the shared base which kind of id was invalid; it is the only difference between
		/// the invalid-id exceptions in this file.
		/// </summary>
		protected override string IdDescription
		{
			get { return "Client"; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidClientIdException"/> class.
		/// </summary>
		/// <param name="clientId">The client id.</param>
		public InvalidClientIdException(
			SelvivikId clientId) :
			base(clientId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidClientIdException"/> class.
		/// </summary>
		/// <param name="clientId">The client id.</param>
		/// <param name="message">The message.</param>
		public InvalidClientIdException(
			SelvivikId clientId,
			string message) :
			base(clientId, message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidClientIdException"/> class.
		/// </summary>
		/// <param name="clientId">The client id.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidClientIdException(
			SelvivikId clientId,
			string message,
			Exception innerException) :
			base(clientId, message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidClientIdException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected InvalidClientIdException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
		#endregion
	}

	/// <summary>
	/// Exception thrown when invalid content was given for an activity
	/// </summary>
	[Serializable]
	public class InvalidContentException :
		BusinessException
	{
		#region Variables
		/// <summary>
		/// Written out in GetObjectData under the key "TypeOfActivity".
		/// </summary>
		private ActivityType _typeOfActivity;
		#endregion

		#region Properties
		/// <value>
		/// The type of the activity the content was given for.
		/// </value>
		public ActivityType TypeOfActivity
		{
			get { return _typeOfActivity; }
			set { _typeOfActivity = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidContentException"/> class.
		/// </summary>
		/// <param name="typeOfActivity">The <see cref="P:Selvivik.TellMeMore.BusinessExceptions.InvalidContentException.TypeOfActivity">TypeOfActivity</see>.</param>
		public InvalidContentException(
			ActivityType typeOfActivity)
		{
			_typeOfActivity = typeOfActivity;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidContentException"/> class.
		/// </summary>
		/// <param name="typeOfActivity">The <see cref="P:Selvivik.TellMeMore.BusinessExceptions.InvalidContentException.TypeOfActivity">TypeOfActivity</see>.</param>
		/// <param name="message">The message.</param>
		public InvalidContentException(
			ActivityType typeOfActivity,
			string message) :
			base(message)
		{
			_typeOfActivity = typeOfActivity;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidContentException"/> class.
		/// </summary>
		/// <param name="typeOfActivity">The <see cref="P:Selvivik.TellMeMore.BusinessExceptions.InvalidContentException.TypeOfActivity">TypeOfActivity</see>.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidContentException(
			ActivityType typeOfActivity,
			string message,
			Exception innerException) :
			base(message, innerException)
		{
			_typeOfActivity = typeOfActivity;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidContentException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected InvalidContentException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
			// The key "TypeOfActivity" has to match the name used in GetObjectData, or the rebuilt
			// exception fails to deserialize.
			_typeOfActivity = (ActivityType)info.GetValue("TypeOfActivity", typeof(ActivityType));
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Same permission demand as the other GetObjectData overrides in this file.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("TypeOfActivity", _typeOfActivity, typeof(ActivityType));
		}

		public override string Message
		{
			get
			{
				// Unlike the other Message overrides here there is no leading space, so the
				// bracketed text joins directly onto the base message.
				return base.Message + "[Invalid Content given for activity " + TypeOfActivity + ".]";
			}
		}
		#endregion
	}

	/// <summary>
	/// Exception thrown when an Id passed to a Delete/Modify method that uses/can be in db isn`t valid
	/// </summary>
	[Serializable]
	public class InvalidHostIdException :
		InvalidSelvivikIdException
	{
		#region Protected Overrides
		/// <summary>
		/// Same base class as InvalidClientIdException; only this text differs.
		/// </summary>
		protected override string IdDescription
		{
			get { return "Host"; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidHostIdException"/> class.
		/// </summary>
		/// <param name="hostId">The host id.</param>
		public InvalidHostIdException(
			SelvivikId hostId) :
			base(hostId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidHostIdException"/> class.
		/// </summary>
		/// <param name="hostId">The host id.</param>
		/// <param name="message">The message.</param>
		public InvalidHostIdException(
			SelvivikId hostId,
			string message) :
			base(hostId, message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidHostIdException"/> class.
		/// </summary>
		/// <param name="hostId">The host id.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidHostIdException(
			SelvivikId hostId,
			string message,
			Exception innerException) :
			base(hostId, message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidHostIdException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected InvalidHostIdException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
		#endregion
	}

	/// <summary>
	/// Exception thrown when an Id passed to a Delete/Modify method that uses/can be in db isn`t valid
	/// </summary>
	[Serializable]
	public class InvalidOfferIdException :
		InvalidSelvivikIdException
	{
		#region Protected Overrides
		/// <summary>
		/// Same base class as InvalidClientIdException; only this text differs.
		/// </summary>
		protected override string IdDescription
		{
			get { return "Offer"; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidOfferIdException"/> class.
		/// </summary>
		/// <param name="offerId">The offer id.</param>
		public InvalidOfferIdException(
			SelvivikId offerId) :
			base(offerId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidOfferIdException"/> class.
		/// </summary>
		/// <param name="offerId">The offer id.</param>
		/// <param name="message">The message.</param>
		public InvalidOfferIdException(
			SelvivikId offerId,
			string message) :
			base(offerId, message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidOfferIdException"/> class.
		/// </summary>
		/// <param name="offerId">The offer id.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidOfferIdException(
			SelvivikId offerId,
			string message,
			Exception innerException) :
			base(offerId, message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidOfferIdException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected InvalidOfferIdException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
		}
		#endregion
	}

	/// <summary>
	/// Exception thrown when an invalid subactivity index was passed
	/// </summary>
	[Serializable]
	public class InvalidSubActivityIndexException :
		BusinessException
	{
		#region Variables
		/// <summary>
		/// Written out in GetObjectData so the index survives serialization.
		/// </summary>
		private int _invalidSubActivityIndex;
		#endregion

		#region Properties
		/// <value>
		/// The invalid SubActivityIndex that was attempted to be used.
		/// </value>
		public int InvalidSubActivityIndex
		{
			get { return _invalidSubActivityIndex; }
			set { _invalidSubActivityIndex = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidSubActivityIndexException"/> class.
		/// </summary>
		/// <param name="invalidSubActivityIndex">The invalid sub-activity index.</param>
		public InvalidSubActivityIndexException(
			int invalidSubActivityIndex)
		{
			_invalidSubActivityIndex = invalidSubActivityIndex;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidSubActivityIndexException"/> class.
		/// </summary>
		/// <param name="invalidSubActivityIndex">The <see cref="P:Selvivik.TellMeMore.BusinessExceptions.InvalidSubActivityIndexException.InvalidSubActivityIndex"/> that was attempted to be used.</param>
		/// <param name="message">The message.</param>
		public InvalidSubActivityIndexException(
			int invalidSubActivityIndex,
			string message) :
			base(message)
		{
			_invalidSubActivityIndex = invalidSubActivityIndex;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidSubActivityIndexException"/> class.
		/// </summary>
		/// <param name="invalidSubActivityIndex">The <see cref="P:Selvivik.TellMeMore.BusinessExceptions.InvalidSubActivityIndexException.InvalidSubActivityIndex"/> that was attempted to be used.</param>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidSubActivityIndexException(
			int invalidSubActivityIndex,
			string message,
			Exception innerException) :
			base(message, innerException)
		{
			_invalidSubActivityIndex = invalidSubActivityIndex;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidSubActivityIndexException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info"></paramref> parameter is null.</exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult"></see> is zero (0).</exception>
		protected InvalidSubActivityIndexException(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
			// The stored value is cast straight to int, so the key and the int type must stay the
			// same as in GetObjectData.
			_invalidSubActivityIndex = (int)info.GetValue("InvalidSubActivityIndex", typeof(int));
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Same permission demand as the other GetObjectData overrides in this file.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("InvalidSubActivityIndex", _invalidSubActivityIndex, typeof(int));
		}

		public override string Message
		{
			get
			{
				// The index is formatted with the invariant culture so the text does not depend on
				// the thread's culture; for index -1 the suffix reads " [The SubActivityIndex -1
				// was invalid]".
				return base.Message + string.Format(
					NumberFormatInfo.InvariantInfo,
					" [The SubActivityIndex {0} was invalid]",
					InvalidSubActivityIndex.ToString(CultureInfo.InvariantCulture));
			}
		}
		#endregion
	}
	#endregion
}
