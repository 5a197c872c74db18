using System;

using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// Event data of <see cref="ActivityControl{TBpActivity,TActivity,TSubActivity}.ActivityDataLoaded"/>:
    /// the activity instance loaded for the running activity.
    /// </summary>
    /// <typeparam name="TActivity">Type of the activity data.</typeparam>
    public class LoadActivityDataEventArgs<TActivity> : EventArgs
        where TActivity : Activity
    {
        private readonly TActivity _activityInstance;

        public LoadActivityDataEventArgs(TActivity activityInstance)
        {
            _activityInstance = activityInstance;
        }

        public TActivity ActivityInstance
        {
            get { return _activityInstance; }
        }
    }
}
