#define CODE_ANALYSIS

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.Cache
{
	/// <summary>
	/// This class provides the exposure of all info about a given specific cache
	/// </summary>
	[DataContract]
	public class CacheDump
	{
		#region Data Members

		/// <summary>
		/// Defaults here apply only to new CacheDump objects. DataContractSerializer does not run
		/// the constructor, so received dumps get only their members' data.
		/// </summary>
		private Dictionary<string, string> _settings;
		private System.DateTime _lastCleanUp;
		private int _numberOfItems;
		/// <summary>
		/// An int, so sizes above about 2.1 billion units cannot be represented.
		/// </summary>
		private int _memorySize;
		private string _name;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or Sets the Properties of this specific cache Settings
		/// </summary>
		[DataMember]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		public Dictionary<string, string> Settings
		{
			get {return _settings;}
			set { _settings = value; }
		}
		/// <summary>
		/// Gets or Sets the DateTime of the last Cleaning Operation
		/// </summary>
		[DataMember]
		public System.DateTime LastCleanUp
		{
			get { return _lastCleanUp; }
			set { _lastCleanUp = value; }
		}
		/// <summary>
		/// Gets or Sets the Number of entities in the cache
		/// </summary>
		[DataMember]
		public int NumberOfItems
		{
			get { return _numberOfItems; }
			set { _numberOfItems = value; }
		}
		/// <summary>
		/// Gets or Sets the Current Memory of the Cache
		/// </summary>
		[DataMember]
		public int MemorySize
		{
			get { return _memorySize; } 
			set { _memorySize = value;}
		}
		/// <summary>
		/// Gets or Sets the Cache Name
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _name; } 
			set { _name = value; }
		}
		#endregion
		#region Constructors and Destructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CacheDump()
		{
			// Same as DateTime.MinValue. It stands for a cleanup time that has not been set.
			_lastCleanUp = new System.DateTime();
			_settings = new Dictionary<string, string>();
			// Empty rather than null, so a new dump can be formatted or compared without a null
			// check.
			_name = string.Empty;
		}
		#endregion
	}
}
