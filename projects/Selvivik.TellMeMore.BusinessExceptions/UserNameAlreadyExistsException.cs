/*
 * Exception that carries a user name alongside the usual exception data. Every public constructor
 * stores the name in a field. Serialization writes the name under the key "UserName" and reads it
 * back under the same key, and reading Message appends the name to the base message.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Selvivik.TellMeMore.BusinessExceptions
{
	/// <summary>
	/// Summary description for UserNameAlreadyExistsException.
	/// </summary>
	[Serializable]
	public class UserNameAlreadyExistsException : BusinessException 
	{
		#region State

		private string _userName;
		
		#endregion
				
		#region Properties

		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		#endregion
	
		#region System.Exception methods

		/// <summary>
		/// Calls the base class's parameterless constructor, so no message or inner exception is
		/// passed on.
		/// </summary>
		public UserNameAlreadyExistsException(string userName) 
		{
			_userName = userName;
		}

		public UserNameAlreadyExistsException(string userName, string message) : base(message)
		{
			_userName = userName;
		}

		public UserNameAlreadyExistsException(string userName, string message, Exception innerException) : base(message, innerException)
		{
			_userName = userName;
		}
	
    #endregion

    #region System.Runtime.Serialization.ISerializable methods

    protected UserNameAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// This key must match the one written in GetObjectData, or GetString cannot find the
			// stored name when deserializing.
			_userName = info.GetString("UserName");
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base data is written first so that the inherited exception state survives a
			// serialization round trip along with the name.
			base.GetObjectData (info, context);
			info.AddValue("UserName", _userName, typeof(string));
		}

		#endregion

		#region System.Exception interface methods

		public override string Message 
		{
			get 
			{
				string msg	= base.Message;
				
				const string message = " [UserName {0} already exists]";
				NumberFormatInfo formatInfo = NumberFormatInfo.InvariantInfo;
					
				object[] args = new object[]
									{
										UserName,
									};
			
				// For example, a base message "Save failed" and the name "x1" give "Save failed
				// [UserName x1 already exists]". A null name leaves the slot empty.
				return msg + string.Format(formatInfo, message, args);
			}
		}
    #endregion
	}
}
