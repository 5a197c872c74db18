/*
 * Tracks an activity opened through a link: the id it came from, extra activity ids and the
 * indexes of its sub-activities.
 */
using System.Diagnostics.CodeAnalysis;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessData.Tracking
{
	public class TrackingActivityLink : TrackingActivity
	{
		#region Fields
		/// <summary>
		/// With no access modifier this field is private, and the constructor does not set it.
		/// </summary>
		SelvivikId _linkFrom;

		private Collection<SelvivikId> _additionalActivityData;
		private Collection<int> _subActivityIndexes;
		#endregion Fields

		#region Properties
		[DataMember]
		public SelvivikId LinkFrom
		{
			get { return _linkFrom; }
			set { _linkFrom = value; }
		}

		/// <summary>
		/// The setter replaces the whole collection, and assigning null leaves callers without a
		/// collection to add to.
		/// </summary>
		[DataMember]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification="Design required for service exposition")]
		public Collection<SelvivikId> AdditionalActivityData
		{
			get { return _additionalActivityData; }
			set { _additionalActivityData = value; }
		}

		[DataMember]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
		public Collection<int> SubActivityIndexes
		{
			get { return _subActivityIndexes; }
			set { _subActivityIndexes = value; }
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Both collections are created here, so a new instance always exposes empty, non-null
		/// collections.
		/// </summary>
		public TrackingActivityLink()
		{
			_subActivityIndexes = new Collection<int>();
			_additionalActivityData = new Collection<SelvivikId>();
		}
		#endregion Constructors
	}
}
