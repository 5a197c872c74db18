using System.Runtime.Serialization;
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.ConjugatedVerbs
{
    /// <summary>
    /// Activity parameter that opens the conjugated verbs activity on one verb.
    /// </summary>
    [Serializable]
    public class ConjugationOfOneVerbParameter : ActivityParameters
    {
        private SelvivikId _verbId;

        public SelvivikId VerbId
        {
            get { return _verbId; }
            set { _verbId = value; }
        }

        public ConjugationOfOneVerbParameter()
        {
            _verbId = SelvivikId.Empty;
        }
    }
}
