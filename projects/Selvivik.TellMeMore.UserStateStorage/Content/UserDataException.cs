/*
 * Exception type in which UserData wraps its failures. Every constructor logs the new exception
 * through the user-state-storage logger as it is built, so creating one also records it, even
 * before it is thrown.
 */
using System;
using System.Runtime.Serialization ;
using Selvivik.Types;

namespace Selvivik.TellMeMore.UserStateStorage.Content
{
	/// <summary>
	/// Represents any UserDataCache Strongly Typed StateStore Exceptions  should be derived from this class.
	/// </summary>
	[Serializable]	
	public class UserDataException : SelvivikException
	{
		#region Constructors
		
		public UserDataException()
		{
			Log.LogUserStateStorageFactory.Current.Error( this , false);
		}

		public UserDataException( String msg )
			: base( msg )
			{
				Log.LogUserStateStorageFactory.Current.Error( this , false);
			}

		public UserDataException( String msg, Exception innerEx )
			: base( msg, innerEx )
		{
			// The second Error argument is true only when innerEx is non-null and not itself a
			// UserDataException; an inner UserDataException was already logged by its own
			// constructor when it was created.
			if (innerEx == null || innerEx is UserDataException )
				Log.LogUserStateStorageFactory.Current.Error( this , false);
			else
				Log.LogUserStateStorageFactory.Current.Error( this , true);
		}

		protected UserDataException( SerializationInfo info, StreamingContext context )
			: base( info, context ) 
		{
			Log.LogUserStateStorageFactory.Current.Error( this , false);
		}

		#endregion
		
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}
	}
}
