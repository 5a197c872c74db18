using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.ContentAccess.Interfaces;

using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;

using Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess;

using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityFreeModeGlossary :
        BoActivityConsultationById<
        ActivityGlossaryWithFamilies,
        SubActivityGlossary>
    {
        #region ActivityParameters and useful attributes

        private LevelAndTopic _levelAndTopic;
        private ListOfWords _listOfWords;

        protected override ActivityParameters ActivityParameters
        {
            set
            {
                if (value == null)
                {
                    throw new BusinessException("Need LevelAndTopic or ListOfWords parameter.");
                }

                // Exactly one of these two fields ends up non-null. A value of another type is
                // rejected, and null throws before either field is changed.
                _levelAndTopic = value as LevelAndTopic;
                _listOfWords = value as ListOfWords;

                if (_levelAndTopic == null && _listOfWords == null)
                {
                    throw new BusinessException("Bad ActivityParameters type given for grammar explanations. Must be LevelAndTopic or ListOfWords.");                    
                }
            }
        }

        public override IActivityReader ActivityReader
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                base.ActivityReader = value;
                // The reader is assumed to be a FreeModeGlossaryReader; any other reader type
                // leaves this null and the calls below throw.
                FreeModeGlossaryReader freeModeGlossaryReader = value as FreeModeGlossaryReader;
                // A word list takes priority over level and topic, and the settings of the other
                // mode are cleared so a reused reader does not mix filters.
                if (_listOfWords != null)
                {                    
                    freeModeGlossaryReader.SetCourseLanguage(_listOfWords.CourseLanguage);                    
                    freeModeGlossaryReader.SetListOfIds(_listOfWords.Words);

                    // We need to reset in case we previously set a LevelAndTopic (before 
                    // calling this method with ListOfWords ActivityParameters).
                    freeModeGlossaryReader.SetLevelAndTopic(null, null);
                    return;
                }

                if (_levelAndTopic != null)
                {
                    freeModeGlossaryReader.SetCourseLanguage(
                        _levelAndTopic.CourseLanguage);

                    // We need to reset in case we previously set a LIST (before 
                    // calling this method with LevelAndTopic ActivityParameters).
                    freeModeGlossaryReader.SetListOfIds(null);
                    freeModeGlossaryReader.SetLevelAndTopic(
                        _levelAndTopic.Level,
                        _levelAndTopic.Topic);
                }
            }
        }

        #endregion

        static BoActivityFreeModeGlossary()
        {
            TypeOfActivity = ActivityType.FreeModeGlossary;
            HandlesNoAnswer = false;

            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.GlossaryPresentation);

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DefineInstructions);

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReadInstructions);
        }

        public BoActivityFreeModeGlossary(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            System.Collections.ObjectModel.Collection<string> translationLanguages,
            IActivityReader activityReader) 
            : base(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguages,
                activityReader)
        {
        }

        protected override void ComputeActivityData()
        {
            // In word-list mode there is no family filtering, so the families are dropped.
            if (_levelAndTopic == null && _listOfWords != null)
            {
                this.Activity.Families = null;
            }

            this.FillInstruction(
                this.Activity.Instruction,
                "STR_VOCABULARY_TO_KNOW_CATCHPHRASE_Free_Mode",
                "STR_VOCABULARY_TO_KNOW_INSTRUCTION_Free_Mode");
        }


        /// <summary>
        /// Gets the subActivity data.
        /// Fills the list of languages and the translations for each word.
        /// </summary>
        /// <param name="subActivityId">The subActivity id.</param>
        /// <returns>The subActivity.</returns>
        public override SubActivityGlossary ComputeSubActivityData(SelvivikId subActivityId)
        {
            SubActivityGlossary subActivityGlossary = this.GetSubActivityData(subActivityId);

            // Fill the onlyBetterLanguage field for each word in this glossary.
            BoActivityGlossary.UpdateSubActivityGlossaryData(
                subActivityGlossary,
                Activity.CourseLanguage, 
                TranslationLanguages[0]);

            return subActivityGlossary;
        }

        /// <summary>
        /// Get the list of words if it has been previously set
        /// </summary>
        /// <returns>The list of word ids.</returns>
        public Collection<SelvivikId> GetListOfWords()
        {
            if (_listOfWords == null)
            {
                throw new BusinessException("No list was given");
            }

            return _listOfWords.Words;
        }

        /// <summary>
        /// Ask ActivityReader which will request
        /// on Database the list of WordIds directly
        /// corresponding to the input parameter.
        /// </summary>
        /// <param name="familyId">Family to filter with</param>
        /// <returns>List of words corresponding</returns>
        public Collection<SelvivikId> FilterWordsByFamily(SelvivikId familyId, string letter)
        {
            return ((FreeModeGlossaryReader)ActivityReader).FilterWordsByFamilyAndLetter(familyId, letter);
        }

        /// <summary>
        /// Returns true if GetWordsCountForFamilyFilter called with
        /// the same parameter returns a number equal or lower than 50.
        /// </summary>
        /// <param name="familyId">Family to filter with</param>
        /// <returns>True if all the words of the filter can be displayed</returns>
        public bool CanDisplayAllWords(SelvivikId familyId)
        {
            // 50 is the same limit that FilterWordsByFamily(SelvivikId) enforces, so a true result
            // here means that call will not throw for the same family.
            return GetWordsCountForFamilyFilter(familyId) <= 50;
        }

        /// <summary>
        /// Gets the count of words for the filter family
        /// </summary>
        /// <returns>The count of words corresponding the filter family</returns>
        public int GetWordsCountForFamilyFilter(SelvivikId familyId)
        {
            return ((FreeModeGlossaryReader)ActivityReader).GetWordsCount(familyId);
        }

        /// <summary>
        /// Ask ActivityReader which will request
        /// on Database the list of WordIds directly
        /// corresponding to the input parameter.
        /// 
        /// If, unfortunately, there were more than 50 words for
        /// that filter, call will throw an exception: can't use this
        /// methode indifferently, always check CanDiplayAllWords with filter first.
        /// </summary>
        /// <param name="familyId">Family to filter with</param>
        /// <returns>List of words corresponding</returns>
        public Collection<SelvivikId> FilterWordsByFamily(SelvivikId familyId)
        {
            Collection<SelvivikId> wordIds = 
                ((FreeModeGlossaryReader)ActivityReader).FilterWordsByFamily(familyId);

            // The full list is fetched first and only then checked against the limit, so the cost
            // of the query is paid even when it throws.
            if (wordIds.Count > 50)
            {
                throw new BusinessException("Too many words for all (check it before by calling CanDisplayAllWords).");
            }

            return wordIds;            
        }

        /// <summary>
        /// Accesses the text interface to know, for each letter of 
        /// the alphabet, if there are words available for it.
        /// </summary>
        /// <param name="familyId">the family to filter with</param>
        /// <returns>Collection of LetterAvailability for each letter</returns>
        public Collection<LetterAvailability> GetAlphabetAvailabilitiesForFilter(SelvivikId familyId)
        {
            return ((FreeModeGlossaryReader)ActivityReader).GetAlphabetAvailabilities(familyId);
        }
    }    
}
