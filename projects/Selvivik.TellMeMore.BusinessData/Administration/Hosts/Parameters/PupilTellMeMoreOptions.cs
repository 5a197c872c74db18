/*
 * Data contract for a pupil's option set: a speech recognition threshold, chronometer switch and
 * duration, written expression tolerance, background sounds switch and discovery mode. Every
 * property is a serialized data member that stores its value unchecked; the constructor supplies
 * starting values for all but UseChronometer.
 */
using System.Runtime.Serialization;

using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    /// <summary>
    /// Defines the object used for disseminarion of associated data.
    /// </summary>
    [DataContract]
    public class PupilTellMeMoreOptions
    {
        #region Variables
        private RecoThreshold _speechRecognitionThreshold;
        /// <summary>
        /// The constructor does not set this, so a new instance starts with the chronometer off
        /// even though a duration is set.
        /// </summary>
        private bool _useChronometer;
        /// <summary>
        /// No range is enforced; any int, including negatives, is accepted by the setter.
        /// </summary>
        private int _chronometerDuration;
        private int _writtenExpressionTolerance;
        private bool _playBackgroundSounds;
        private bool _discoveryMode;
        #endregion

        #region Properties
        [DataMember]
        public RecoThreshold SpeechRecognitionThreshold
        {
            get
            {
                return _speechRecognitionThreshold;
            }

            set
            {
                _speechRecognitionThreshold = value;
            }
        }

        [DataMember]
        public bool UseChronometer
        {
            get
            {
                return _useChronometer;
            }

            set
            {
                _useChronometer = value;
            }
        }

        [DataMember]
        public int ChronometerDuration
        {
            get
            {
                return _chronometerDuration;
            }

            set
            {
                _chronometerDuration = value;
            }
        }

        [DataMember]
        public int WrittenExpressionTolerance
        {
            get
            {
                return _writtenExpressionTolerance;
            }

            set
            {
                _writtenExpressionTolerance = value;
            }
        }

        [DataMember]
        public bool PlayBackgroundSounds
        {
            get
            {
                return _playBackgroundSounds;
            }

            set
            {
                _playBackgroundSounds = value;
            }
        }

        [DataMember]
        public bool DiscoveryMode
        {
            get
            {
                return _discoveryMode;
            }

            set
            {
                _discoveryMode = value;
            }
        }
        #endregion

        #region constructor
        public PupilTellMeMoreOptions()
        {
            // Starting values: threshold Normal, duration -1, tolerance 1, background sounds and
            // discovery mode on. A DataContractSerializer load skips this constructor, so members
            // missing from a payload get type defaults instead.
            _speechRecognitionThreshold = RecoThreshold.Normal;
            // Set to -1 rather than left at 0; code reading the duration sees -1 on a fresh
            // instance.
            _chronometerDuration = -1;
            _writtenExpressionTolerance = 1;
            _playBackgroundSounds = true;
            _discoveryMode = true;
        }
        #endregion
    }
}
