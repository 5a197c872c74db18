/*
 * Provides a base for consultation activities whose sub-activities are addressed by a SelvivikId
 * instead of a 0-based index. The activity reader is cast to ISubActivityReaderById to fetch each
 * sub-activity, and presentation and rebuild both route through the abstract
 * ComputeSubActivityData(SelvivikId). The inherited index-based entry points throw
 * NotSupportedException, so callers must use the Id overloads. It also builds the localized list
 * of library levels that subclasses such as the conjugated verbs activity put into their activity
 * data.
 */
#region Using Directives

using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public abstract class BoActivityConsultationById<TActivity, TSubActivity> : BoActivity<TActivity, TSubActivity>
        where TActivity : Activity
        where TSubActivity : SubActivity
    {
        /// <summary>
        /// Chooses whether FillActivityLevels appends the all-levels entry after the five numbered
        /// levels.
        /// </summary>
        protected enum LibraryLevelsUsed
        {
            ShowAllLevels,
            DoNotShowAllLevels
        }

        #region Constructors

        protected BoActivityConsultationById(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            :
            base(activityId,
            activityParameters,
            presentationActivityBehavior,
            businessActivityBehavior,
            translationLanguages,
            activityReader)
        {
            _itemsConsulted = 0;
        }

        #endregion Constructors

        #region Members

        private int _itemsConsulted;

        #endregion Members

        /// <summary>
        /// The cast runs on every access, so a reader that does not implement
        /// ISubActivityReaderById makes this throw InvalidCastException.
        /// </summary>
        protected ISubActivityReaderById SubActivityReaderById
        {
            get { return (ISubActivityReaderById)ActivityReader; }
        }

        /// <summary>
        /// Appends to the given collection without clearing it, so a second call repeats the
        /// entries, and a null collection throws NullReferenceException. With ShowAllLevels the
        /// result has six entries, levels 1 to 5 followed by LibraryLevel0 labelled with the
        /// all-levels string; with DoNotShowAllLevels it has the five numbered levels only.
        /// </summary>
        protected void FillActivityLevels(Collection<LibraryLevelName> levels,
            LibraryLevelsUsed libraryLevelsUsed)
        {
            levels.Add(new LibraryLevelName(LibraryLevel.LibraryLevel1, GetLocalizedString("STR_LEVEL_1")));
            levels.Add(new LibraryLevelName(LibraryLevel.LibraryLevel2, GetLocalizedString("STR_LEVEL_2")));
            levels.Add(new LibraryLevelName(LibraryLevel.LibraryLevel3, GetLocalizedString("STR_LEVEL_3")));
            levels.Add(new LibraryLevelName(LibraryLevel.LibraryLevel4, GetLocalizedString("STR_LEVEL_4")));
            levels.Add(new LibraryLevelName(LibraryLevel.LibraryLevel5, GetLocalizedString("STR_LEVEL_5")));
            if (libraryLevelsUsed == LibraryLevelsUsed.ShowAllLevels)
            {
                levels.Add(new LibraryLevelName(LibraryLevel.LibraryLevel0,
                    GetLocalizedString("STR_ALL_LEVELS")));
            }
        }

        public virtual int ItemsConsulted
        {
            get
            {
                return _itemsConsulted;
            }
        }

        /// <summary>
        /// The object the reader returns is cast to TSubActivity, so a sub-activity of another type
        /// fails here with InvalidCastException.
        /// </summary>
        protected TSubActivity GetSubActivityData(SelvivikId subActivityId)
        {
            return (TSubActivity) SubActivityReaderById.GetSubActivityById(subActivityId);
        }

        public virtual void Consult(SelvivikId subActivityId, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            // Marks one item consulted once CheckUserAnswer has returned; the Id itself is not
            // used.
            _itemsConsulted = 1;
        }

        protected override PresentationData CreatePresentationData()
        {
            return new Consultation();
        }

        public SubActivityPresentation<TSubActivity> GetSubActivityPresentation(SelvivikId subActivityId)
        {
            SubActivityPresentation<TSubActivity> subActivityPresentation =
                new SubActivityPresentation<TSubActivity>(CreatePresentationData());
            subActivityPresentation.SubActivity = ComputeSubActivityData(subActivityId);

            // Return
            return subActivityPresentation;
        }

        /// <summary>
        /// Sealed so subclasses cannot bring back index access; it always throws, naming the
        /// activity type in the message.
        /// </summary>
        public override sealed SubActivityPresentation<TSubActivity> GetSubActivityPresentation(int subActivityIndex)
        {
            throw new System.NotSupportedException("For " + TypeOfActivity + " use GetSubActivityPresentation(SubActivityId) instead.");
        }

        public abstract TSubActivity ComputeSubActivityData(SelvivikId subActivityId);

        /// <summary>
        /// Item counts by index are not available for Id-based activities, so this always throws.
        /// </summary>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            throw new System.NotSupportedException("For " + TypeOfActivity + " GetNumberOfItemsForSubActivity is not supported.");
        }

        public override TSubActivity RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            throw new System.NotSupportedException("For " + TypeOfActivity + " RebuildSubActivity(subActivityIndex) is not supported (use an Id instead of an index).");
        }

        /// <summary>
        /// presentationData is ignored and the sub-activity is recomputed from its Id, just as
        /// GetSubActivityPresentation(SelvivikId) builds it.
        /// </summary>
        public virtual TSubActivity RebuildSubActivity(SelvivikId subActivityId, PresentationData presentationData)
        {
            return ComputeSubActivityData(subActivityId);
        }
    }
}
