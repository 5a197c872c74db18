using System.Runtime.Serialization;
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.GrammarLink
{
    /// <summary>
    /// Link data of a grammar link: the numbers of the subpoints of the grammar point to highlight.
    /// </summary>
    [Serializable]
    public class GrammarLinkSubPoints : ActivityParameters
    {
        private Collection<int> _subPointList;

        public Collection<int> SubPointList
        {
            get { return _subPointList; }
            set { _subPointList = value; }
        }

        public GrammarLinkSubPoints()
        {
            _subPointList = new Collection<int>();
        }
    }
}
