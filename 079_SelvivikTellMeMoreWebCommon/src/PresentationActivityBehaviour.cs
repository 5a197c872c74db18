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
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsConjugationEnabled] == 1;
            }
        }

        public bool EnableGrammar
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsGrammarLinkEnabled] == 1;
            }
        }

        public bool EnableGlossary
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsHelpOnWordEnabled] == 1;
            }
        }

        public bool EnableLinkToWordPronunciation
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsPronunciationEnabled] == 1;
            }
        }

        public bool EnableCommentaryCard
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsCommentaryCardEnabled] == 1;
            }
        }

        public bool EnableFormTranslation
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsOptionOfFormTranslationViewed] == 1;
            }
        }

        public bool UseChronometer
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.ChronometerSetting] == 1;
            }
        }

        public int ChronometerDuration
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.DurationOfChronometer];
            }
        }

        public int RecoThreshold
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.Threshold];
            }
        }

        public bool SentencePronunciationEnableSETS
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsAutoCorrectOfSentences] == 1;
            }
        }
       
        public bool DialogueDisplayLocutions
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.DisplayLocutions] == 1;
            }
        }

        public bool DialogueDisplayQuestionAndComputerMessage
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.DisplayQuestionsAndComputerMsg] == 1;
            }
        }

        public bool UserCanChangeRecoThreshold
        {
            get
            {
                return _presentationActivityBehaviour[PresentationActivityBehaviorType.IsChangeOfRecoThresholdAuthorized] == 1;
            }
        }

        public bool EnableSentenceTranslation
        {
            get
            {
                return _businessActivityBehavior[BusinessActivityBehaviorType.IsTranslationInLanguageEnabled] == 1;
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
                return _presentationActivityBehaviour[
                    PresentationActivityBehaviorType.NumberOfTimeQuestionsRepeated];
            }
        }

        /// <summary>
        /// Gets a value indicating the time that computer messages are shown in a free dialogue activity.
        /// </summary>
        public int FreeDialogueEnableBalloon
        {
            get
            {
                return _presentationActivityBehaviour[
                    PresentationActivityBehaviorType.TimeOfDisplayingComputerMsg];
            }
        }

        /// <summary>
        /// Gets a value indicating if free dialogue context (e.g. description of the situation) is displayed or not.
        /// </summary>
        public bool FreeDialogueDisplayContext
        {
            get
            {
                return _presentationActivityBehaviour[
                    PresentationActivityBehaviorType.DisplayFreeDialogueSituationText] == 1;
            }
        }
        #endregion

        #endregion
    }
}
