using System;
using System.Collections.ObjectModel;
using System.Web.UI;

using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// Event data of <see cref="ActivityControl{TBpActivity,TActivity,TSubActivity}.SubActivityDataLoaded"/>:
    /// the sub activity controls of the page and the sub activity data loaded for them, in the same order.
    /// </summary>
    /// <typeparam name="TSubActivity">Type of the sub activity data.</typeparam>
    public class SubActivityDataLoadedEventArgs<TSubActivity> : EventArgs
        where TSubActivity : SubActivity
    {
        private readonly Collection<Control> _subActivityControls;
        private readonly Collection<TSubActivity> _subActivityDataCollection;

        public SubActivityDataLoadedEventArgs(Collection<Control> subActivityControls, Collection<TSubActivity> subActivityDataCollection)
        {
            _subActivityControls = subActivityControls;
            _subActivityDataCollection = subActivityDataCollection;
        }

        public Collection<Control> SubActivityControls
        {
            get { return _subActivityControls; }
        }

        public Collection<TSubActivity> SubActivityDataCollection
        {
            get { return _subActivityDataCollection; }
        }
    }
}
