using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.Tracing;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.FreeDialogue;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.BusinessProcesses.Sanitization;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    public class BpFreeDialogue : BpActivityExercise<ActivityFreeDialogue, SubActivityFreeDialogue>
    {
        #region Singleton Instantiation and Constructors

        public static BpFreeDialogue Instance
        {
            get { return Selvivik.Types.Singleton<BpFreeDialogue>.Instance; }
        }
        private BpFreeDialogue()
            : base()
        {
        }

        #endregion

        protected override BoActivity<ActivityFreeDialogue, SubActivityFreeDialogue> ConstructBoActivity(Selvivik.Types.SelvivikId activityId,
            Types.ActivityParameters activityParameters, 
            Types.PresentationActivityBehaviorDictionary presentationActivityBehavior, 
            Types.BusinessActivityBehaviorDictionary businessActivityBehavior, 
            System.Collections.ObjectModel.Collection<string> translationLanguage, 
            IActivityReader activityReader)
        {
            return new BoActivityFreeDialogue(activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage,
                activityReader);
        }
  
        /// <summary>
        /// Get back a dialogue item from a FD activity (the item contains text, audio, video and image information)
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
#if ! DEBUG		
        [EntrySanitization(1024)]
#endif
        public SubActivityItemFreeDialogue GetSubActivityItemData(Selvivik.Types.SelvivikId trackingActivityId, 
            int subActivityIndex, 
            int subActivityItemIndex, 
            string translationLanguage)
        {
            try
            {
                BoTrackingActivity trackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
                BoMode navigationMode = BoModeFactory.CreateBoMode(trackingActivity.NavigationContext);
                BoActivityFreeDialogue boActivity = (BoActivityFreeDialogue)CreateBoActivity(trackingActivity.ActivityId, 
                    trackingActivity.NavigationContext.ActivityParameters, 
                    navigationMode.PresentationActivityBehaviors(trackingActivity.TellMeMoreOptions), 
                    navigationMode.BusinessActivityBehaviors(trackingActivity.TellMeMoreOptions),
                    translationLanguage);

                if (!trackingActivity.HasTrackingForSubActivity(subActivityIndex))
                {
                    throw new InvalidSubActivityIndexException(subActivityIndex, "No Tracking found for subActivity of index " + subActivityIndex);
                }
                PresentationData data = trackingActivity.GetPresentationData(subActivityIndex);
                SubActivityItemFreeDialogue returnValue = boActivity.GetSubActivityItemPresentation(subActivityIndex, subActivityItemIndex, data);
                
                // Persist data modified by the display of the SAIFD (such as the number of sub-words to be displayed for a given SAIFD)
                trackingActivity.UpdatePresentationData(subActivityIndex, data);

                return returnValue;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
#if ! DEBUG		
        [EntrySanitization(1024)]
#endif
        public Collection<AnswerFreeDialogueItem> StoreSubActivityItem(Selvivik.Types.SelvivikId trackingActivityId,
            int subActivityIndex,
            Collection<AnswerFreeDialogueItem> currentItemList,
            AnswerFreeDialogueItem newItem)
        {
            try
            {
                BoTrackingActivity trackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);

                if (!trackingActivity.HasTrackingForSubActivity(subActivityIndex))
                {
                    throw new InvalidSubActivityIndexException(subActivityIndex, "No Tracking found for subActivity of index " + subActivityIndex);
                }

                if (currentItemList == null)
                {
                    currentItemList = new Collection<AnswerFreeDialogueItem>();
                }
                currentItemList.Add(newItem);
                return currentItemList;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
#if ! DEBUG		
        [EntrySanitization(1024)]
#endif
        public ActivityScriptHistory GetActivityScriptHistory(Selvivik.Types.SelvivikId trackingActivityId,
            int subActivityCount,
            Collection<AnswerFreeDialogueItem> currentItemList,
            string translationLanguage)
        {
            try
            {
                // Get the ActivityPresentation from scratch, just to get the text for the reply of the learner
                BoTrackingActivity trackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
                BoMode navigationMode = BoModeFactory.CreateBoMode(trackingActivity.NavigationContext);
                BoActivityFreeDialogue boActivity = (BoActivityFreeDialogue)CreateBoActivity(trackingActivity.ActivityId,
                    trackingActivity.NavigationContext.ActivityParameters,
                    navigationMode.PresentationActivityBehaviors(trackingActivity.TellMeMoreOptions),
                    navigationMode.BusinessActivityBehaviors(trackingActivity.TellMeMoreOptions),
                    translationLanguage);
                var ap = boActivity.GetActivityPresentation();

                ActivityFreeDialogue activity = ap.Activity;
                if (subActivityCount > activity.NumberOfSubActivities)
                {
                    throw new InvalidSubActivityIndexException(subActivityCount,
                        "Asked for a subActivity count " + subActivityCount +
                        " while there are only " + activity.NumberOfSubActivities + " available.");
                }

                ActivityScriptHistory activityScriptHistory = new ActivityScriptHistory();
                activityScriptHistory.Context = activity.Context;

                // rebuild sub activity script histories
                for (int subActivityIndex = 0; subActivityIndex < subActivityCount; subActivityIndex++)
                {
                    PresentationData presentationData = trackingActivity.GetPresentationData(subActivityIndex);
                    ICollection<UserProduction> productions = trackingActivity.GetUserProductionForCurrentSession(subActivityIndex);
                    Collection<AnswerFreeDialogueItem> answers = new Collection<AnswerFreeDialogueItem>();
                    foreach (UserProduction prod in productions)
                    {
                        AnswerFreeDialogue answer = (AnswerFreeDialogue)prod.UserAnswer.Answers[0];
                        foreach (AnswerFreeDialogueItem answerItem in answer.Items)
                        {
                            answers.Add(answerItem);
                        }
                    }
                    activityScriptHistory.SubActivitiesScriptHistories.Add(boActivity.GetSubActivityScriptHistory(subActivityIndex, answers, presentationData));
                }

                // Add the dialogue items not attached to productions (such a a teacher's reply)
                // ASSUMPTION : those items pertain to the last SAIFD, hence subActivityCount as the index
                if (currentItemList != null && currentItemList.Count > 0)
                {
                    activityScriptHistory.SubActivitiesScriptHistories.Add(GetSubActivityScriptHistory(trackingActivityId, subActivityCount, currentItemList, translationLanguage));
                }

                return activityScriptHistory;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
#if ! DEBUG		
        [TrackingEntrySanitization(1024)]
#endif
        public SubActivityScriptHistory GetSubActivityScriptHistory(Selvivik.Types.SelvivikId trackingActivityId,
            int subActivityIndex,
            Collection<AnswerFreeDialogueItem> currentItemList,
            string translationLanguage)
        {
            try
            {
                BoTrackingActivity trackingActivity = BoTrackingActivityFactory.CreateTrackingActivity(trackingActivityId);
                BoMode navigationMode = BoModeFactory.CreateBoMode(trackingActivity.NavigationContext);
                BoActivityFreeDialogue boActivity = (BoActivityFreeDialogue)CreateBoActivity(trackingActivity.ActivityId,
                    trackingActivity.NavigationContext.ActivityParameters,
                    navigationMode.PresentationActivityBehaviors(trackingActivity.TellMeMoreOptions),
                    navigationMode.BusinessActivityBehaviors(trackingActivity.TellMeMoreOptions),
                    translationLanguage);

                PresentationData presentationData = trackingActivity.GetPresentationData(subActivityIndex);

                Collection<AnswerFreeDialogueItem> answers = null;
                if (currentItemList == null)
                {
                    answers = new Collection<AnswerFreeDialogueItem>();
                    ICollection<UserProduction> productions = trackingActivity.GetUserProductionForCurrentSession(subActivityIndex);
                    foreach (UserProduction prod in productions)
                    {
                        AnswerFreeDialogue answer = (AnswerFreeDialogue)prod.UserAnswer.Answers[0];
                        foreach (AnswerFreeDialogueItem answerItem in answer.Items)
                        {
                            answers.Add(answerItem);
                        }
                    }
                }
                else
                {
                    answers = currentItemList;
                }

                return boActivity.GetSubActivityScriptHistory(subActivityIndex, answers, presentationData);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }
    }
}
