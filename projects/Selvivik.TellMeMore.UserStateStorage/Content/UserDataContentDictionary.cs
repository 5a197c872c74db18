/*
 * String-keyed object dictionary holding one user's stored values, plus a LastAccess timestamp
 * that UserData refreshes on changes and compares against the expiry cutoff.
 */
using System;
using System.Collections.Generic;

namespace Selvivik.TellMeMore.UserStateStorage.Content
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2237", Justification="Class doesn't need to be Serializable")]
	public class UserDataContentDictionary : Dictionary<string, object>
	{
		private DateTime _lastAccess;

		public DateTime LastAccess
		{
			get { return _lastAccess; }
			set { _lastAccess = value; }
		}
		
		public UserDataContentDictionary()
		{
			_lastAccess = DateTime.Now;
		}
	}
}
