using System;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
	/// <summary>
	/// The builders each workshop supplies; BuildWorkshopConfiguration copies their results into
	/// the stored free-mode configuration. The workshop list (BoWorkshops) has no groups of its
	/// own and keeps these defaults, which throw like its mapping properties.
	/// </summary>
	public abstract partial class BoWorkshopBase
	{
		protected virtual SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupNames()
		{
			throw new NotSupportedException();
		}

		protected virtual SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles()
		{
			throw new NotSupportedException();
		}

		protected virtual Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups()
		{
			throw new NotSupportedException();
		}

		protected virtual SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes()
		{
			throw new NotSupportedException();
		}
	}
}
