/*
 * Holds a learner's client id, client name, discipline number and right-to-left writing flag,
 * which are set once through the public constructor and are afterwards only readable through
 * get-only properties. Creating an instance through the public constructor also writes a debug
 * entry to the security log.
 */
using System;
using Selvivik.Log;

namespace Selvivik.TellMeMore.Security
{
    /// <summary>
    /// This class is used to hold some useful information on the learner.
    /// </summary>
    public class LearningInformation
    {
        private int _discipline;
        private Selvivik.Types.SelvivikId _clientId;
        private string _clientName;
        private bool _rightToLeftWriting;

        public int Discipline
        {
            get
            {
                return _discipline;
            }
        }

        public Selvivik.Types.SelvivikId ClientId
        {
            get
            {
                return _clientId;
            }
        }

        public string ClientName
        {
            get
            {
                return _clientName;
            }
        }

        public bool RightToLeftWriting
        {
            get
            {
                return _rightToLeftWriting;
            }
        }

        /// <summary>
        /// Can only be called from inside this class; it gives the id and the name non-null
        /// defaults, while the discipline stays 0 and the right-to-left flag stays false.
        /// </summary>
        private LearningInformation()
        {
            this._clientId = new Selvivik.Types.SelvivikId(Guid.Empty.ToString());
            this._clientName = string.Empty;
        }

        /// <summary>
        /// Creates a new LearningInformation Object.
        /// </summary>
        public LearningInformation(Selvivik.Types.SelvivikId clientId, string clientName, int learningDiscipline, bool rightToLeftWriting)
        {
            // The values are stored exactly as passed, with no null or range checks, so a null
            // clientId or clientName comes back unchanged from the properties.
            this._clientId = clientId;
            this._clientName = clientName;
            this._discipline = learningDiscipline;
            this._rightToLeftWriting = rightToLeftWriting;
            LogSecurityFactory.Current.Debug("Set the learning Information of the Pupil.");
        }
    }
}
