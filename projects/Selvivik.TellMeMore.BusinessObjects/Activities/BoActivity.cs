using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Class abstracting activity access based on Activ activities.
    /// It provides all the common properties to be used for a specific
    /// activity:
    /// - Activity data from access
    /// - Multimedia resources management
    /// - Behavior
    /// </summary>
    /// <remarks>
    /// The presentation data is nonvisible so as to prevent every sub-class
    /// to use the same generic name for its presentation data (such as Details);
    /// the GetPresentation methods return forced typed presentations.
    /// </remarks>
    public abstract class BoActivity<TActivity, TSubActivity> where TActivity : Activity where TSubActivity : SubActivity
    {
        /// <summary>
        /// GUI behaviors.
        /// </summary>
        private PresentationActivityBehaviorDictionary _presentationActivityBehavior;
        /// <summary>
        /// Logic behaviors.
        /// </summary>
        private BusinessActivityBehaviorDictionary _businessActivityBehavior;
        /// <summary>
        /// Chronometer duration multiplier as first read from the behaviors.
        /// </summary>
        private int? _chronometerMultiplier;

        /// <summary>
        /// Type of activity.
        /// </summary>
        private static ActivityType _typeOfActivity;

        /// <summary>
        /// Whether the activity accepts to receive NoAnswer.
        /// Its default value is false since NoAnswer is a voluntary action: if not handled receiving NoAnswer would be caused by a programming error.
        /// </summary>
        private static bool _handlesNoAnswer;


        #region Activity data

        /// <summary>
        /// Expected UI behaviors for this type of activity.
        /// Sub-classes are expected to fill this with the required behavior types in their constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "By design of BoActivity.")]
        public static Collection<PresentationActivityBehaviorType> ExpectedPresentationBehaviors
        {
            get { return _expectedPresentationBehaviors; }
        }

        /// <summary>
        /// Adds a new presentation behavior to the expected behavior list.
        /// </summary>
        protected static void AddExpectedPresentationBehavior(PresentationActivityBehaviorType behavior)
        {
            // Adds are never deduplicated or cleared, so a subclass constructor that calls this
            // runs it again on each new instance. Each later instance then sees a growing list,
            // and the count check in CheckReceivedBehaviours fails against it.
            _expectedPresentationBehaviors.Add(behavior);
        }

        /// <summary>
        /// Expected Logic behaviors for this type of activity.
        /// Sub-classes are expected to fill this with the required behavior types in their constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "By design of BoActivity.")]
        public static Collection<BusinessActivityBehaviorType> ExpectedBusinessBehaviors
        {
            get { return _expectedBusinessBehaviors; }
        }

        /// <summary>
        /// Adds a new business behavior to the expected behavior list.
        /// </summary>
        protected static void AddExpectedBusinessBehavior(BusinessActivityBehaviorType behavior)
        {
            _expectedBusinessBehaviors.Add(behavior);
        }

        /// <summary>
        /// Adds a new AnswerType to the expected types of UserAnswer to be sent by the UI when the user tries to answer the activity.
        /// </summary>
        protected static void AddExpectedUserAnswerType(AnswerType answerType)
        {
            _expectedAnswersTypes.Add(answerType);
        }

        /// <summary>
        /// These static initializers run before any subclass constructor can add to the lists.
        /// </summary>
        private static Collection<PresentationActivityBehaviorType> _expectedPresentationBehaviors = new Collection<PresentationActivityBehaviorType>();
        
        private static Collection<BusinessActivityBehaviorType> _expectedBusinessBehaviors = new Collection<BusinessActivityBehaviorType>();

        private static Collection<AnswerType> _expectedAnswersTypes = new Collection<AnswerType>();

        #endregion Activity data

        /// <summary>
        /// Gets the actual PEDAGOGICAL presentation activity behavior.
        /// </summary>
        /// <remarks>
        /// The returned value is valid *ONLY* if is a ctor of the instance already has been called.
        /// </remarks>
        protected PresentationActivityBehaviorDictionary PresentationActivityBehavior
        {
            get { return _presentationActivityBehavior; }
        }

        /// <summary>
        /// Fills the behavior dictionary with the received values.
        /// </summary>
        protected void FillPresentationActivityBehavior(PresentationActivityBehaviorDictionary presentationActivityBehavior)
        {
            // The dictionary is copied entry by entry, so later changes to the caller's dictionary
            // are not seen here. The reverse holds too: UpdateChronometerDurationBehavior rewrites
            // only this copy.
            if (_presentationActivityBehavior == null)
            {
                _presentationActivityBehavior = new PresentationActivityBehaviorDictionary();
            }
            else
            {
                _presentationActivityBehavior.Clear();
            }

            _chronometerMultiplier = null;
            foreach (PresentationActivityBehaviorType t in presentationActivityBehavior.Keys)
            {
                _presentationActivityBehavior.Add(t, presentationActivityBehavior[t]);
            }
        }

        /// <summary>
        /// Gets the actual logic (non-pedagogical) activity behavior.
        /// </summary>
        /// <remarks>
        /// The returned value is valid *ONLY* if is a ctor of the instance already has been called.
        /// </remarks>
        protected BusinessActivityBehaviorDictionary BusinessActivityBehavior
        {
            get { return _businessActivityBehavior; }
        }

        /// <summary>
        /// Fills the behavior dictionary with the received values.
        /// </summary>
        protected void FillBusinessActivityBehavior(BusinessActivityBehaviorDictionary businessActivityBehavior)
        {
            if (_businessActivityBehavior == null)
            {
                _businessActivityBehavior = new BusinessActivityBehaviorDictionary();
            }
            else
            {
                _businessActivityBehavior.Clear();
            }

            foreach (BusinessActivityBehaviorType t in businessActivityBehavior.Keys)
            {
                _businessActivityBehavior.Add(t, businessActivityBehavior[t]);
            }
        }

        /// <summary>
        /// The type of activity.
        /// For any given type, type-specific values are configured
        /// in sub-classes constructors.
        /// </summary>
        /// <remarks>
        /// It is static as to ease access by other applications.
        /// </remarks>
        public static ActivityType TypeOfActivity
        {
            get { return _typeOfActivity; }
            protected set { _typeOfActivity = value; }
        }

        /// <summary>
        /// Gets or sets whether the activity accepts to receive NoAnswer.
        /// Its default value is false since NoAnswer is a voluntary action: if not handled receiving NoAnswer would be caused by a programming error.
        /// </summary>
        protected static bool HandlesNoAnswer
        {
            get { return _handlesNoAnswer; }
            set { _handlesNoAnswer = value; }
        }



        /// <summary>
        /// Identifier of the activity.
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Gets or sets the identifier of the activity
        /// </summary>
        protected SelvivikId ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// Gets the Activity data.
        /// </summary>
        protected TActivity Activity
        {
            get
            {
                // Reading and link cleaning happen once per instance. Translation is turned on
                // only when the first preferred translation language is not an immersion pairing
                // with the course language.
                if (_activity == null)
                {
                    _activity = (TActivity)ActivityReader.GetActivity();
                    _activity.Links = CleanLinks(_activity.Links);
                    _activity.TranslationEnabled = false;
                    if (TranslationLanguages.Count > 0)
                    {
                        _activity.TranslationEnabled = !Selvivik.LanguageRules.CultureRules.IsImmersion(_activity.CourseLanguage, TranslationLanguages[0]);
                    }
                }

                // Configure selected Items
                if (SubActivityIndexes.Count > 0)
                {
                    _activity.NumberOfSubActivities = SubActivityIndexes.Count;
                    _activity.NumberOfItems = 0;
                    for (int i = 0; i < SubActivityIndexes.Count; i++)
                        _activity.NumberOfItems += GetNumberOfItemsForSubActivity(i);
                }
                return _activity;
            }
        }

        /// <summary>
        /// Contains unchangeable Activity data from cde file.
        /// </summary>
        private TActivity _activity;

        /// <summary>
        /// Gets a list containing the index of each Sub Activity we want to play
        /// </summary>
        protected Collection<int> SubActivityIndexes
        {
            get
            {
                if (_subActivityIndexes == null)
                {
                    _subActivityIndexes = new Collection<int>();
                    // This reads the virtual ActivityParameters. The base getter returns null, so
                    // without an override the list stays empty and all sub-activities are played.
                    if ((ActivityParameters != null) && (ActivityParameters.SubActivityIndexes != null))
                    {
                        for (int i = 0; i < ActivityParameters.SubActivityIndexes.Count; i++)
                        {
                            _subActivityIndexes.Add(ActivityParameters.SubActivityIndexes[i]);
                        }
                    }
                }
                return _subActivityIndexes;
            }
        }

        /// <summary>
        /// List containing the index of each Sub Activity we want to play
        /// </summary>
        private Collection<int> _subActivityIndexes;

        /// <summary>
        /// Reader for Activity data.
        /// </summary>
        private IActivityReader _activityReader;

        /// <summary>
        /// Gives read access to the activity reader used to read Activities and SubActivities from files.
        /// </summary>
        /// <exception cref="BusinessException">No valid activity reader was set for this instance.</exception>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification="This property does not need to be gotten.")]
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification="Design required for activity type.")]
        public virtual IActivityReader ActivityReader
        {
            protected get
            {
                if (_activityReader == null)
                {
                    throw new BusinessException("Please, specify a valid activityReader for this instance before accessing its data.");
                }
                return _activityReader;
            }
            set { _activityReader = value; }
        }

        /// <summary>
        /// List of languages in which the translations for the activity are shown, ordered by preference.
        /// </summary>
        protected Collection<string> TranslationLanguages
        {
            get { return _translationLanguages; }
        }

        /// <summary>
        /// Gets the Activity course language.
        /// </summary>
        protected string ActivityLanguage
        {
            get { return Activity.CourseLanguage; }
        }

        /// <summary>
        /// List of languages in which the translations for the activity are shown, ordered by preference.
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Gets or sets the parameters of the activity.
        /// </summary>
        protected virtual ActivityParameters ActivityParameters
        {
            // In the base class, the setter discards its value and the getter is null. A subclass
            // has to override both for parameters to take effect.
            set { }
            get { return null; }
        }

        /// <summary>
        /// Gets the absolute index of a sub activity.
        /// </summary>
        /// <param name="subActivityIndex">The relative index of a sub-activity.</param>
        /// <returns>The absolute index of a sub-activity.</returns>
        public int GetAbsoluteSubActivityIndex(int subActivityIndex)
        {
            int result = subActivityIndex;
            // With no selection, relative and absolute indexes are the same. With selection {4,7},
            // relative index 1 maps to absolute 7.
            if (SubActivityIndexes.Count > 0)
            {
                result = SubActivityIndexes[subActivityIndex];
            }
            return result;
        }

        /// <summary>
        /// Returns unchangeable SubActivity data from cde file.
        /// </summary>
        protected virtual TSubActivity GetSubActivityData(int subActivityIndex)
        {
            // Only the upper bound is checked here. The count may already be narrowed to the
            // selected subset by the Activity getter.
            if (subActivityIndex >= Activity.NumberOfSubActivities)
            {
                throw new InvalidSubActivityIndexException(subActivityIndex, "Asked for subActivity of index " + subActivityIndex + " while there are only " + Activity.NumberOfSubActivities + " available.");
            }

            SubActivity result = ActivityReader.GetSubActivity(GetAbsoluteSubActivityIndex(subActivityIndex));
            result.Links = CleanLinks(result.Links);
            return (TSubActivity)result;
        }

        /// <summary>
        /// Gets the specific type of the activity.
        /// </summary>
        public ActivityType ActivityType
        {
            get { return _typeOfActivity; }
        }

        /// <summary>
        /// Gets the number of times the user answered this activity.
        /// The first answer always corresponds to 1 try.
        /// </summary>
        public int NumberOfTries
        {
            get { return _numberOfTries; }
        }

        /// <summary>
        /// Number of times the user answered this activity.
        /// </summary>
        private int _numberOfTries;

        /// <summary>
        /// Initializes a new instance of the BoActivity class.
        /// </summary>
        /// <param name="activityId">The id of the activity. Can be null.</param>
        /// <param name="activityParameters">The parameters of the activity. Can be null.</param>
        /// <param name="presentationActivityBehavior">The current pedagogical activity behavior of the activity.</param>
        /// <param name="businessActivityBehavior">The current UI activity behavior for the activity.</param>
        /// <param name="translationLanguages">The ordered priority list of translations the activity will be translated to. Can contain no language at all (translation disabled).</param>
        /// <param name="activityReader">The reader to be used to read activity data.</param>
        protected BoActivity(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
        {
            // The reader is assigned first and the behaviours are validated before any state is
            // stored. A dictionary that fails validation therefore leaves no behaviours filled in.
            this.ActivityReader = activityReader;
            CheckReceivedBehaviours(presentationActivityBehavior, businessActivityBehavior);
            ActivityId = activityId;
            this.ActivityParameters = activityParameters;
            FillPresentationActivityBehavior(presentationActivityBehavior);
            FillBusinessActivityBehavior(businessActivityBehavior);
            this._translationLanguages = translationLanguages;
            // Counting starts at 1 because the first answer is the first try.
            _numberOfTries = 1;
        }

        /// <summary>
        /// The received dictionaries must hold exactly the expected keys: the counts must match and
        /// every expected key must be present. A null dictionary fails at the Count access.
        /// </summary>
        private static void CheckReceivedBehaviours(PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior)
        {
            // check behaviour lists count
            if (_expectedPresentationBehaviors.Count != presentationActivityBehavior.Count)
            {
                throw new InvalidBehaviorException("Received " + presentationActivityBehavior.Count + " presentation behaviors, expected " + _expectedPresentationBehaviors.Count + " (" + ConstructBehaviourList(_expectedPresentationBehaviors) + ").");
            }

            if (_expectedBusinessBehaviors.Count != businessActivityBehavior.Count)
            {
                throw new InvalidBehaviorException("Received " + businessActivityBehavior.Count + " business behaviors, expected " + _expectedBusinessBehaviors.Count + " (" + ConstructBehaviourList(_expectedBusinessBehaviors) + ").");
            }

            // check behaviour lists content
            foreach (PresentationActivityBehaviorType behavior in _expectedPresentationBehaviors)
            {
                if (!presentationActivityBehavior.ContainsKey(behavior))
                {
                    throw new InvalidBehaviorException("Missing presentation behavior " + behavior + ".");
                }
            }

            foreach (BusinessActivityBehaviorType behavior in _expectedBusinessBehaviors)
            {
                if (!businessActivityBehavior.ContainsKey(behavior))
                {
                    throw new InvalidBehaviorException("Missing business behavior " + behavior + ".");
                }
            }
        }

        private static string ConstructBehaviourList(ICollection behaviors)
        {
            string result = "";
            foreach (object o in behaviors)
            {
                result = result + o.ToString() + ", ";
            }

            // When the list is empty, this returns the empty string. Otherwise it strips the
            // trailing ", " separator.
            if (result.Length <= 2)
            {
                return result;
            }

            return result.Substring(0, result.Length - 2);
        }

        /// <summary>
        /// Gets the data of this activity in a way the UI can show it.
        /// </summary>
        /// <remarks>
        /// The current implementation considers Activity level details common to all activities. If
        /// that was false on any kind of types of activity, then this method should reside in subclasses.
        /// The second reason for not doing that is documentation, which is easier in BOs while the diagram
        /// shows all the methods accessible from there. The third reason beyond documentation is the abstract modifier,
        /// not declaring this method with it as to keep the ability to call base methods in subclasses.
        /// </remarks>
        public ActivityPresentation<TActivity> GetActivityPresentation()
        {
            // The chronometer update runs before the presentation takes the behaviour dictionary,
            // so the UI receives the computed duration.
            UpdateChronometerDurationBehavior();
            ActivityPresentation<TActivity> presentation = new ActivityPresentation<TActivity>();
            presentation.Activity = this.Activity;
            presentation.PresentationActivityBehavior = this.PresentationActivityBehavior;

            // This must be done after setting the PresentationActivityBehavior as the translations enabled to some
            // objects will be computed there - adding or not the translations as it objects needed.
            ComputeActivityData();

            return presentation;
        }

        /// <summary>
        /// Gets the number of items contained in a SubActivity.
        /// </summary>
        /// <param name="subActivityIndex">Relative index of the SubActivity.</param>
        protected abstract int GetNumberOfItemsForSubActivity(int subActivityIndex);

        /// <summary>
        /// Gets a SubActivity data to be shown to the user.
        /// </summary>
        /// <param name="subActivityIndex">Index of the SubActivity.</param>
        public abstract SubActivityPresentation<TSubActivity> GetSubActivityPresentation(int subActivityIndex);

        /// <summary>
        /// Creates the presentation data specific to the activity.
        /// </summary>
        protected abstract PresentationData CreatePresentationData();

        /// <summary>
        /// Rebuilds a SubActivity from its presentation data.
        /// </summary>
        /// <param name="subActivityIndex">Index of the SubActivity.</param>
        /// <param name="presentationData">The presentation data of the SubActivity.</param>
        public abstract TSubActivity RebuildSubActivity(int subActivityIndex, PresentationData presentationData);

        /// <summary>
        /// Removes unused links from a collection of links.
        /// There's no need for BOActivity to see these links.
        /// </summary>
        /// <param name="links">The links to clean.</param>
        /// <returns>The cleaned links.</returns>
        protected virtual Collection<Link> CleanLinks(Collection<Link> links)
        {
            Collection<Link> cleanedLinks = new Collection<Link>();
            // Links to Notes, Media, Transcription and Dialogue activities are dropped. All other
            // links are kept in their original order.
            foreach (Link link in links)
            {
                switch (link.ActivityType)
                {
                    case ActivityType.Notes:
                        break;
                    case ActivityType.Media:
                        break;
                    case ActivityType.Transcription:
                        break;
                    case ActivityType.Dialogue:
                        break;
                    default:
                        cleanedLinks.Add(link);
                        break;
                }
            }
            return cleanedLinks;
        }

        /// <summary>
        /// Method that checks if the UserAnswer is valid based on the ExpectedAnswers defined on the BoActivity child.
        /// </summary>
        /// <param name="userAnswer">The anser from the user.</param>
        /// <exception cref="InvalidUserAnswerException">Thrown when invalid UserAnswer is passed.</exception>
        protected static void CheckUserAnswer(UserAnswer userAnswer)
        {
            // A lone NoAnswer skips the type checks entirely. It is accepted only if the subclass
            // set HandlesNoAnswer.
            if (UserDidNotAnswer(userAnswer))
            {
                if (HandlesNoAnswer)
                {
                    return;
                }
                throw new InvalidUserAnswerException(TypeOfActivity, "NoAnswer is not handled by " + TypeOfActivity + ". ");
            }

            // Check if the type received is correct
            if (_expectedAnswersTypes.Count != userAnswer.Answers.Count)
            {
                throw new InvalidUserAnswerException(TypeOfActivity, "Received " + userAnswer.Answers.Count + " answers for UserAnswer, expected " + _expectedAnswersTypes.Count + ". ");
            }

            // Answer types are compared by position, so the UI must send the answers in the same
            // order the subclass registered them.
            for (int i = 0; i < _expectedAnswersTypes.Count; i++)
            {
                if (_expectedAnswersTypes[i] != userAnswer.Answers[i].TypeOfAnswer)
                {
                    string cause = String.Format((IFormatProvider)NumberFormatInfo.InvariantInfo, "Invalid UserAnswer type at position {0}. Expected AnswerType.{1} but received AnswerType.{2}. ", i, _expectedAnswersTypes[i], userAnswer.Answers[i].TypeOfAnswer);
                    throw new InvalidUserAnswerException(TypeOfActivity, cause);
                }
            }
        }

        /// <summary>
        /// Computes the data specific to the activity the BO is corresponding to.
        /// It is expected that the ComputeActivityData for subActivities are called in GetSubActivityPresentation methods.
        /// </summary>
        protected abstract void ComputeActivityData();

        /// <summary>
        /// Computes the Chronometer duration behavior value for Dictation and Listening activities.
        /// </summary>
        protected virtual int ComputeChronometerDuration()
        {
            return 0;
        }

        /// <summary>
        /// Updates the behaviors related to the chronometer value with respect to length of the player when the activity is gotten.
        /// </summary>
        protected void UpdateChronometerDurationBehavior()
        {
            // When MaxPlayTimeInSeconds is missing or 0, no scaling happens. In the zero case the
            // chronometer is set to -1.
            if (!PresentationActivityBehavior.ContainsKey(PresentationActivityBehaviorType.MaxPlayTimeInSeconds) || PresentationActivityBehavior[PresentationActivityBehaviorType.MaxPlayTimeInSeconds] == 0)
            {
                if (PresentationActivityBehavior.ContainsKey(PresentationActivityBehaviorType.MaxPlayTimeInSeconds))
                {
                    PresentationActivityBehavior[PresentationActivityBehaviorType.ChronometerDuration] = -1;
                }
                return;
            }

            // The first stored value acts as a multiplier. For example, 2 times a computed length of 30
            // gives 60. The base ComputeChronometerDuration returns 0, which turns the chronometer
            // off unless a subclass overrides it. Later calls reuse the original multiplier.
            if (_chronometerMultiplier == null)
            {
                _chronometerMultiplier = PresentationActivityBehavior[PresentationActivityBehaviorType.ChronometerDuration];
            }
            int finalChronometerValue = _chronometerMultiplier.Value * ComputeChronometerDuration();
            PresentationActivityBehavior[PresentationActivityBehaviorType.ChronometerDuration] = finalChronometerValue;
        }

        /// <summary>
        /// Fills the target Instruction class with the localized values contained in the target resource file.
        /// Old values are replaced.
        /// </summary>
        /// <param name="instruction">The Instruction class to fill.</param>
        /// <param name="syntheticText">Resource ID for syntheticText. Leave null to skip (values replaced otherwise), empty string to empty the target field.</param>
        /// <param name="detailedText">Resource ID for detailedText.</param>
        /// <param name="tipTitle">Resource ID for tipTitle.</param>
        /// <param name="tipText">Resource ID for tipText.</param>
        protected void FillInstruction(Instruction instruction, string syntheticText, string detailedText, string tipTitle, string tipText)
        {
            if (instruction == null)
            {
                throw new InvalidArgumentsException("Instruction is null (maybe not initialized in ctor?).");
            }
            if (syntheticText != null)
            {
                instruction.SyntheticText = GetLocalizedString(syntheticText);
            }
            if (detailedText != null)
            {
                instruction.DetailedText = GetLocalizedString(detailedText);
            }
            if (tipTitle != null)
            {
                instruction.TipTitle = GetLocalizedString(tipTitle);
            }
            if (tipText != null)
            {
                instruction.TipText = GetLocalizedString(tipText);
            }
        }

        /// <summary>
        /// Fills only the synthetic and detailed texts; the tip fields are left as they are.
        /// </summary>
        protected void FillInstruction(Instruction instruction, string syntheticText, string detailedText)
        {
            FillInstruction(instruction, syntheticText, detailedText, null, null);
        }

        /// <summary>
        /// Adds the special invisible pronunciation link to a sentence.
        /// </summary>
        /// <param name="sentence">Sentence in which the link will be added.</param>
        protected static void AddPronunciationSentenceLink(Sentence sentence)
        {
            LinkPosition sentenceLink = new LinkPosition();
            sentenceLink.BeginIndex = 0;
            // The link covers the whole raw transcription, from its first to its last character.
            // For an empty transcription, EndIndex becomes -1.
            sentenceLink.EndIndex = sentence.Transcriptions[TranscriptionType.Raw].Length - 1;
            sentenceLink.Link.Title = "";
            sentenceLink.Link.LevelOfLink = LinkLevel.OutOfBookLink;
            sentenceLink.Link.ActivityType = ActivityType.Pronunciation;
            sentenceLink.Link.ActivityId = sentence.Id;
            sentence.Links.Add(sentenceLink); 
        }

        /// <summary>
        /// Gets the translated string of a certain key for this activity.
        /// </summary>
        protected string GetLocalizedString(string id)
        {
            // A null or empty resource id gives an empty string, which lets FillInstruction clear
            // a field. Only the first preferred language is used.
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            if (TranslationLanguages.Count <= 0)
            {
                throw new BusinessException("Missing TranslationLanguage for activity " + TypeOfActivity);
            }

            return Strings.Instance.GetString(id, TranslationLanguages[0]);
        }

        #region Private static methods

        /// <summary>
        /// Returns true if the user only answered with NoAnswer.
        /// </summary>
        protected static bool UserDidNotAnswer(UserAnswer userAnswer)
        {
            // NoAnswer counts only as the single answer. Mixed with other answers, it goes through
            // the normal type checks.
            return userAnswer.Answers.Count == 1 && userAnswer.Answers[0].TypeOfAnswer == AnswerType.NoAnswer;
        }
        #endregion Private static methods
    }
}
