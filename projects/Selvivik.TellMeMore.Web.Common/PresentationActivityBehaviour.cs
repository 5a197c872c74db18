/*
 * Wraps two behaviour dictionaries for one activity and exposes each setting as a typed property.
 * Flag properties are true only when the stored value is exactly 1, so 0, 2 or -1 all read as
 * false, while counts, durations and thresholds are returned as raw integers. Every property
 * except EnableSentenceTranslation reads the presentation dictionary; that one reads the business
 * dictionary. Values are looked up on each read and never cached.
 */
using System;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// This class is to define the behaviors for the activity.
    /// </summary>
    [Serializable]
    public class PresentationActivityBehaviour
    {
        #region private attributes
        /// <summary>
        /// Both dictionaries are stored as given with no null check; a null dictionary makes the
        /// first property that reads it throw.
        /// </summary>
        private PresentationActivityBehaviorDictionary _presentationActivityBehaviour;
        private BusinessActivityBehaviorDictionary _businessActivityBehavior;
        #endregion

        #region constructor
        public PresentationActivityBehaviour(PresentationActivityBehaviorDictionary presentationBehaviour, BusinessActivityBehaviorDictionary businessBehaviour)
        {
            _presentationActivityBehaviour = presentationBehaviour;
            _businessActivityBehavior = businessBehaviour;
        }
        #endregion

        #region properties
        public bool EnableConjugation
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.EnableConjugation] == 1;
            }
        }

        public bool EnableGrammar
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.EnableGrammar] == 1;
            }
        }

        public bool EnableGlossary
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.EnableGlossary] == 1;
            }
        }

        public bool EnableLinkToWordPronunciation
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.EnableLinkToWordPronunciation] == 1;
            }
        }

        public bool EnableCommentaryCard
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.EnableCommentaryCard] == 1;
            }
        }

        public bool EnableFormTranslation
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.EnableFormTranslation] == 1;
            }
        }

        public bool UseChronometer
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.UseChronometer] == 1;
            }
        }

        /// <summary>
        /// Unlike the flags above, the stored value is passed through unchanged rather than
        /// compared with 1.
        /// </summary>
        public int ChronometerDuration
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.ChronometerDuration];
            }
        }

        public int RecoThreshold
        {
            get
            {
                // Also passed through unchanged; UserCanChangeRecoThreshold is a separate flag and
                // does not alter this value here.
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.RecoThreshold];
            }
        }

        public bool SentencePronunciationEnableSETS
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.SentencePronunciationEnableSETS] == 1;
            }
        }
       
        public bool DialogueDisplayLocutions
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.DialogueDisplayLocutions] == 1;
            }
        }

        public bool DialogueDisplayQuestionAndComputerMessage
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.DialogueDisplayQuestionAndComputerMessage] == 1;
            }
        }

        public bool UserCanChangeRecoThreshold
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.UserCanChangeRecoThreshold] == 1;
            }
        }

        public bool EnableSentenceTranslation
        {
            get
            {
                // This is the only property backed by the business dictionary, and it is keyed by
                // BusinessActivityBehaviorType rather than PresentationActivityBehaviorType.
                return _businessActivityBehavior[BusinessActivityBehaviorType.EnableSentenceTranslation] == 1;
            }
        }

        #region Free dialogue behaviors
        /// <summary>
        /// Gets a value indicating the number of time the same question can be asked, in a row, within a free dialogue.
        /// </summary>
        public int FreeDialogueLoopSameQuestionMaxCount
        {
            get
            {
                // Returned as stored; this class applies no minimum or maximum to the count.
                return _presentationActivityBehaviour[
                    PresentationActivityBehaviorType.FreeDialogueLoopSameQuestionMaxCount];
            }
        }

        /// <summary>
        /// Gets a value indicating the time that computer messages are shown in a free dialogue activity.
        /// </summary>
        public int FreeDialogueEnableBalloon
        {
            get
            {
                // Returns the raw value of the FreeDialogueDisplayBalloonsMode entry, so any
                // integer may come back, not only 0 or 1.
                return _presentationActivityBehaviour[
                    PresentationActivityBehaviorType.FreeDialogueDisplayBalloonsMode];
            }
        }

        /// <summary>
        /// Gets a value indicating if free dialogue context (e.g. description of the situation) is displayed or not.
        /// </summary>
        public bool FreeDialogueDisplayContext
        {
            get
            {
                // Backed by the FreeDialogueDisplayContextText entry and, like the other flags,
                // true only for the value 1.
                return _presentationActivityBehaviour[
                    PresentationActivityBehaviorType.FreeDialogueDisplayContextText] == 1;
            }
        }
        #endregion

        #endregion
    }
}
