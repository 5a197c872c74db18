using System.Runtime.Serialization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Types
{
	[DataContract]
	public class BusinessDataWithId
	{
		#region Members

		private SelvivikId _id;

		#endregion Members

		#region Constructors

		/// <summary>
		/// Used when no identifier is known yet, so Id starts as SelvivikId.Empty rather than an
		/// unset value.
		/// </summary>
		protected BusinessDataWithId()
		{
			_id = SelvivikId.Empty;
		}

		protected BusinessDataWithId(SelvivikId id)
		{
			_id = id;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		[DataMember]
		public SelvivikId Id
		{
			get { return _id; }
			set { _id = value; }
		}

		#endregion Properties
	}
}
