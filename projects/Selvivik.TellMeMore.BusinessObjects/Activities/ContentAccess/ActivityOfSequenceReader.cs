/*
 * Base reader for an activity made of a sequence of sub-activities identified by id. Subclasses
 * name the activity type and id of an inner reader. Sub-activity requests are checked against the
 * sequence's id list and then forwarded to that inner reader, which must support lookup by id. The
 * id list and course language are loaded lazily from the learning-content data layer on first use.
 * They are cached in protected fields that subclasses may fill or read directly.
 */
using System;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities.ContentAccess
{
    abstract class ActivityOfSequenceReader : IActivityReader, ISubActivityReaderById
    {
        private SelvivikId _activityId;
        private ActivityType _typeOfActivity;
        
        protected Collection<string> _translationLanguages;

        protected Collection<SelvivikId> _listOfIds;
        protected string _courseLanguage;

        public ActivityOfSequenceReader(SelvivikId activityId, ActivityType typeOfActivity, Collection<string> translationLanguages)
        {
            _activityId = activityId;
            _typeOfActivity = typeOfActivity;
            _translationLanguages = translationLanguages;
        }

        protected abstract Activity GetActivity();

        protected abstract ActivityType GetInternalActivityType();

        protected abstract SelvivikId GetActivityIdForInternalActivityReader();

        protected virtual Collection<SelvivikId> ListOfIds
        {
            get
            {
                if (_listOfIds == null)
                {
                    try
                    {
                        // Any failure while loading is rethrown as InvalidSelvivikIdException,
                        // carrying the activity id and the original exception.
                        _listOfIds = DaLearningContentFactory.CreateFactory().GetActivityOfSequence(_activityId);
                    }
                    catch(Exception exception)
                    {
                        throw new InvalidSelvivikIdException(_activityId, "Bad activity of sequence instance", exception);
                    }
                }

                return _listOfIds;
            }
        }

        protected virtual string CourseLanguage
        {
            get
            {
                // Only a non-empty language counts as cached, so an empty result is requested
                // again on the next access.
                if (string.IsNullOrEmpty(_courseLanguage))
                {
                    try
                    {
                        _courseLanguage = DaLearningContentFactory.CreateFactory().GetLanguageIdForActivityOfSequence(_activityId);
                    }
                    catch (Exception exception)
                    {
                        throw new InvalidSelvivikIdException(_activityId, "Bad activity of sequence instance", exception);
                    }
                }

                return _courseLanguage;
            }
        }


        protected SubActivity GetSubActivityById(SelvivikId subActivityId)
        {
            // Check if subactivity belongs to the activity
            if (ListOfIds != null)
            {
                // Membership is checked only when an id list exists; a subclass whose ListOfIds
                // returns null lets any id through to the inner reader.
                if (!ListOfIds.Contains(subActivityId))
                {
                    throw new InvalidSelvivikIdException(subActivityId, "Bad subactivity Id for activity " + _typeOfActivity.ToString() + "(" + _activityId + ")");
                }
            }

            // The inner reader is created on each call from the subclass-supplied id and type,
            // with the same translation languages. A reader lacking ISubActivityReaderById leads
            // to NotSupportedException.
            IActivityReader internalReader = ActivityReaderFactory.GetActivityReader(GetActivityIdForInternalActivityReader(), GetInternalActivityType(), _translationLanguages);
            ISubActivityReaderById subActivityById = internalReader as ISubActivityReaderById;
            if (subActivityById == null)
            {
                throw new NotSupportedException("Internal reader must be able to read subactivities by Id.");
            }

            return subActivityById.GetSubActivityById(subActivityId);
        }

        #region IActivityReader Members

        Activity IActivityReader.GetActivity()
        {
            return GetActivity();
        }

        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            // Index-based access maps the position in ListOfIds to an id, so it goes through the
            // same membership check and inner reader as lookup by id.
            return GetSubActivityById(ListOfIds[subActivityIndex]);
        }

        #endregion

        #region ISubActivityReaderById Members

        SubActivity ISubActivityReaderById.GetSubActivityById(SelvivikId subActivityId)
        {
            return GetSubActivityById(subActivityId);
        }

        #endregion
    }
}
