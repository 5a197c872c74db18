using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
  /// <summary>
  /// Allows access to the Writing workshop's data.
  /// </summary>
  public class BoWritingWorkshop : BoWorkshopBase
  {
    #region Mapping properties

    /// <summary>
    /// Association between an ActivityTypeGroup and its human readable name.
    /// </summary>
    public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
    {
      get
      {
        // Reads the configuration object rather than calling the Build methods below, so edits to
        // those methods matter only where the configuration is filled from them.
        return FreeModeConfiguration.WritingWorkshopConfiguration.ActivityTypeGroupNames;
      }
    }

    /// <summary>
    /// Association between an ActivityTypeGroup and the presentation style to use.
    /// </summary>
    public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
    {
      get
      {
        return FreeModeConfiguration.WritingWorkshopConfiguration.ActivityTypeGroupPresentationStyles;
      }
    }

    /// <summary>
    /// Sort order of activity type groups.
    /// </summary>
    protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
    {
      get
      {
        return FreeModeConfiguration.WritingWorkshopConfiguration.OrderedActivityTypeGroups;
      }
    }

    /// <summary>
    /// Sort order of activity types for each activity type group.
    /// </summary>
    protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
    {
      get
      {
        return FreeModeConfiguration.WritingWorkshopConfiguration.OrderedActivityTypes;
      }
    }

    #endregion //Mapping properties

    /// <summary>
    /// Do not use.
    /// </summary>
    public BoWritingWorkshop()
    {
    }

    /// <summary>
    /// Initialize a new instance of BoWritingWorkshop.
    /// </summary>
    /// <param name="disciplineId">The id of the discipline for which we want to manipulates business objects.</param>
    /// <param name="interfaceLanguage">The interface language.</param>
    /// <returns></returns>
    public BoWritingWorkshop(SelvivikId disciplineId, string interfaceLanguage) : base(disciplineId, interfaceLanguage)
    {
    }


    /// <summary>
    /// Build writing workshop activity types group names
    /// </summary>
    protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupNames(   )
    {
      // Each value is a resource id, not display text. Every key must also appear in the
      // presentation styles and ordering built below so that lookups by group succeed.
      SerializableDictionary<ActivityTypeGroupType, string> activityTypeGroupNames = new SerializableDictionary<ActivityTypeGroupType, string>(   );

      activityTypeGroupNames.Add( ActivityTypeGroupType.AtgWriteSupport, "STR_WRITE_WORKSHOP_SUPPORT_TITLE" );

      return activityTypeGroupNames;
    }

    /// <summary>
    /// Build writing workshop activity types group presentation styles
    /// </summary>
    protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles(   )
    {
      SerializableDictionary<ActivityTypeGroupType, string> activityTypeGroupPresentationStyles = new SerializableDictionary<ActivityTypeGroupType, string>(   );

      // The group key must match the one used in BuildActivityTypeGroupNames and
      // BuildOrderedActivityTypeGroups.
      activityTypeGroupPresentationStyles.Add( ActivityTypeGroupType.AtgWriteSupport, "Writing_LinkedExercises" );

      return activityTypeGroupPresentationStyles;
    }

    /// <summary>
    /// Build writing workshop ordered activity types groups
    /// </summary>
    /// <returns></returns>
    protected override Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups(   )
    {
      Collection<ActivityTypeGroupType> orderedActivityTypeGroups = new System.Collections.ObjectModel.Collection<ActivityTypeGroupType>(   );

      // The writing workshop has a single activity type group, AtgWriteSupport.
      orderedActivityTypeGroups.Add( ActivityTypeGroupType.AtgWriteSupport );

      return orderedActivityTypeGroups;
    }

    /// <summary>
    /// Build writing workshop ordered activity types
    /// </summary>
    /// <returns></returns>
    protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes(   )
    {
      SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> orderedActivityTypesCollection = new SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes>( );
      OrderedActivityTypes localOrderedActivityTypes = null;

      // ActivityTypeGroupType.AtgWriteSupport
      localOrderedActivityTypes = new OrderedActivityTypes( );
      // The order added here is the display order of the activity types within AtgWriteSupport:
      // guided, then template, then letter writing.
      localOrderedActivityTypes.Add( ActivityType.AtGuidedWriting );
      localOrderedActivityTypes.Add( ActivityType.AtTemplateWriting );
      localOrderedActivityTypes.Add( ActivityType.AtLetterWriting );
      // Dictionary Add throws on a duplicate key, so each group may be registered only once.
      orderedActivityTypesCollection.Add( ActivityTypeGroupType.AtgWriteSupport, localOrderedActivityTypes );

      return orderedActivityTypesCollection;
    }

    /// <summary>
    /// Get the topic item i.e. directly the topic.
    /// </summary>
    /// <param name="disciplineId">The discipline id.</param>
    /// <param name="level">The level.</param>
    public Collection<TopicItem> GetTopics(SelvivikId disciplineId, SelvivikId level)
    {
      LevelRange levelRange = new LevelRange(level);
      // Topic data is loaded with the interface languages so text comes back localized. An empty
      // result gives an empty list.
      Collection<TopicData> topicsData = DaWritingFactory.CreateFactory().GetTopicItems(levelRange, disciplineId, InterfaceLanguages);
      Collection<TopicItem> topics = new Collection<TopicItem>(   );
      foreach(TopicData topicData in topicsData)
      {
        // One TopicItem per TopicData, in the order the data access layer returns them.
        topics.Add(GetTopicItemFromData(topicData));
      }
      return topics;
    }

    /// <summary>
    /// Get the activity type group items through the specifed tables.
    /// </summary>
    /// <param name="userId">The user id.</param>
    /// <param name="disciplineId">The discipline id.</param>
    /// <param name="level">The level.</param>
    /// <param name="topicId">The topic id.</param>
    public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId topicId)
    {
      LevelRange levelRange = new LevelRange(level);
      // The user id is passed so the groups can carry that user's state, and the topic limits the
      // result to one writing subject.
      Collection<ActivityTypeGroupData> activitiesGroupsData = DaWritingFactory.CreateFactory().GetActivitiesGroups(levelRange, disciplineId, topicId, userId);
      return GetActivityTypeGroupItemsFromData(activitiesGroupsData);
    }

    /// <summary>
    /// Get the activityInstanceIds.
    /// </summary>
    /// <param name="userId">The user id.</param>
    /// <param name="disciplineId">The discipline id.</param>
    /// <param name="level">The level.</param>
    /// <param name="topicId">The topic id.</param>
    /// <param name="activityTypeGroup">The activity type group for which the activity Instances will be retrieved.</param>
    /// <param name="activityType">The activity type to retrieve.</param>
    public Collection<ActivityInstanceItem> GetActivityInstanceIds(SelvivikId userId, SelvivikId disciplineId, SelvivikId level, SelvivikId topicId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
    {
      LevelRange levelRange = new LevelRange(level);
      // Returns the data access items unchanged, without further mapping or ordering in this
      // layer.
      return DaWritingFactory.CreateFactory().GetActivities(levelRange, disciplineId, userId, topicId, activityTypeGroup, activityType);
    }
  }
}
