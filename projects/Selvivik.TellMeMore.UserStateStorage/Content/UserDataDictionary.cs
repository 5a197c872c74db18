/*
 * Maps each user id to that user's content dictionary and exposes one shared instance through
 * Singleton, which UserData uses for every read and write. It also carries the cleanup
 * bookkeeping: LastCleanUp, read by RequiresCleanUp, and ProcessingCleanUp, the busy flag that
 * CleanByExpiration sets and clears.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Selvivik.Types;

using System.Runtime.Serialization ;

namespace Selvivik.TellMeMore.UserStateStorage.Content
{
	[Serializable]
	public class UserDataDictionary : Dictionary<string, UserDataContentDictionary> 
	{
        [XmlIgnore]
        public static UserDataDictionary Instance
		{
			get { return Singleton<UserDataDictionary>.Instance; }
		}

		#region Properties
		private DateTime _lastCleanUp;

		public DateTime LastCleanUp
		{
			get { return _lastCleanUp; }
			set { _lastCleanUp = value; }
		}
		
		private bool _processingCleanUp;
        public bool ProcessingCleanUp
		{
			get { return _processingCleanUp; }
			set { _processingCleanUp = value; }
		}
		#endregion
		
		private UserDataDictionary()
		{
			_lastCleanUp = DateTime.Now; 
		}

		/// <summary>
		/// Restores only the base dictionary's entries; GetObjectData adds no fields of its own, so
		/// LastCleanUp and ProcessingCleanUp are not part of the serialized state.
		/// </summary>
		protected UserDataDictionary( SerializationInfo info, StreamingContext context )
			: base( info, context ) {}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}

	}
}
