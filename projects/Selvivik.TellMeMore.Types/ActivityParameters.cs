using System;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public class ActivityParameters
	{
		#region Members
		
		// Sometimes, an activity is itself composed of several activities, such as the "_rbs" dialogue types The user must have done these "child" thematic activities for the "parent" activity to be unlocked.
		private Collection<int> _subActivityIndexes;
		
		#endregion Members

		#region Properties

		/// <summary>
		/// The collection is created once in the constructor and has no setter, so callers fill it
		/// in place; it is never null after construction.
		/// </summary>
		public Collection<int> SubActivityIndexes
		{
		    get { return _subActivityIndexes; }
		}

		#endregion

		#region Constructors

		public ActivityParameters()
		{
            _subActivityIndexes = new Collection<int>();
		}

		#endregion Constructors
	}
}
