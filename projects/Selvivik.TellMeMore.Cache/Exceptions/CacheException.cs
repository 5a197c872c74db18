using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Selvivik.Log;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Cache.Exceptions
{
	/// <summary>
	/// Cache exception
	/// </summary>
    [Serializable]
    public class CacheException : SelvivikException
	{
		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public CacheException() : base()
		{
			LogCacheFactory.Current.Error( this, false );
		}

		/// <summary>
		/// Constructor with a message.
		/// </summary>
		/// <param name="msg">message to show</param>
		public CacheException( string msg ) : base ( msg )
		{
			LogCacheFactory.Current.Error( this, false );
		}

		/// <summary>
		/// Constructor with a message and an inner exception.
		/// </summary>
		/// <param name="msg">message to show</param>
		/// <param name="innerEx">the initial exception</param>
		public CacheException( string msg, Exception innerEx ) : base( msg, innerEx)
		{
			if ( innerEx == null || innerEx is CacheException )
			{
				LogCacheFactory.Current.Error( this, false );
				return;
			}
			LogCacheFactory.Current.Error( this, true );
		}

		/// <summary>
		/// Constructor with a serialization informations
		/// </summary>
        /// <param name="info">serialized data about the exception.</param>
        /// <param name="context">context information.</param>
		protected CacheException( SerializationInfo info, StreamingContext context) : base (info, context)
		{
			LogCacheFactory.Current.Error( this, false );
		}

		#endregion Constructors

        #region Serialization

        /// <summary>
        /// Method for the serialization.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion Serialization
	}
}
