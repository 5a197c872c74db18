using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.Log;
using Selvivik.Types;

namespace Selvivik.TellMeMore.UserStateStorage.Exceptions
{
	/// <summary>
	/// User state storage exception
	/// </summary>
    [Serializable]
    public class UserStateStorageException : SelvivikException
	{
		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public UserStateStorageException() : base()
		{
			// Every instance is logged as soon as it is built, even one that is never thrown.
			LogUserStateStorageFactory.Current.Error( this, false );
		}

		/// <summary>
		/// Constructor with a message.
		/// Use this constructor when this exception is the one where the exception is thrown.
		/// </summary>
		/// <param name="msg">message to show</param>
		public UserStateStorageException( string msg ) : base ( msg )
		{
			LogUserStateStorageFactory.Current.Error( this, false );
		}

		/// <summary>
		/// Constructor with a message and an inner exception.
		/// Use this constructor when the exception is thrown in a catch block.
		/// </summary>
		/// <param name="msg">message to show</param>
		/// <param name="innerEx">the initial exception</param>
		public UserStateStorageException( string msg, Exception innerEx ) : base( msg, innerEx)
		{	
			// A UserStateStorageException inner was already logged by its own constructor, so it
			// and a missing inner take the false flag. Only a foreign inner exception gets true.
			if ( innerEx == null || innerEx is UserStateStorageException )
			{
				LogUserStateStorageFactory.Current.Error( this, false );
				return;
			}
			LogUserStateStorageFactory.Current.Error( this, true );
		}

		/// <summary>
		/// Constructor with a serialization informations
		/// </summary>
        /// <param name="info">serialized data about the exception.</param>
        /// <param name="context">context information.</param>
		protected UserStateStorageException( SerializationInfo info, StreamingContext context) : base (info, context)
		{
			// Deserializing also logs, so an exception that crosses a serialization boundary is
			// logged again on the receiving side.
			LogUserStateStorageFactory.Current.Error( this, false );
		}
		
		#endregion Constructeurs

        #region Serialization
        
        /// <summary>
        /// Method for the serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // No fields of its own are added, so the base data is all that gets serialized.
            base.GetObjectData(info, context);
        }

        #endregion Serialization

	}
}
