/*
 * Configures the listening variant of a free-mode workshop and fetches its navigation data through
 * the listening data-access factory. The Build overrides define two activity-type groups, Support
 * then LinkedExercises, each with a name string, a presentation style string and an ordered list
 * of activity types. The overriding properties read those kinds of values from the listening
 * workshop configuration instead of calling the builders. Each public query turns one level into a
 * LevelRange and calls a new DaListeningFactory, then either converts the result with inherited
 * helpers or returns it as is.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.NavigationModes;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
  /// <summary>
  /// The four builders cover the same two groups, so every group in the ordered group list has an
  /// entry in the names, styles and ordered-types dictionaries.
  /// </summary>
  public class BoListeningWorkshop : BoWorkshopBase
  {
    #region Properties

    // Inherited
    public override SerializableDictionary
        <ActivityTypeGroupType, string> ActivityTypeGroupNames
    {
      get
      {
        // Reads the configuration on every access instead of calling BuildActivityTypeGroupNames,
        // so the result does not depend on a build done by this instance.
        return FreeModeConfiguration.ListeningWorkshopConfiguration.
                                                          ActivityTypeGroupNames;
      }
    }

    // Inherited
    public override SerializableDictionary
            <ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
    {
      get
      {
        return FreeModeConfiguration.ListeningWorkshopConfiguration.
                                          ActivityTypeGroupPresentationStyles;
      }
    }

    // Inherited
    protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
    {
      get
      {
        // Group display order comes from configuration, not from a collection built by this
        // instance.
        return FreeModeConfiguration.ListeningWorkshopConfiguration.
                                                        OrderedActivityTypeGroups;
      }
    }

    // Inherited
    protected override SerializableDictionary
        <ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
    {
      get
      {
        return FreeModeConfiguration.ListeningWorkshopConfiguration.
                                                              OrderedActivityTypes;
      }
    }

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Leaves discipline and interface language to whatever the parameterless base constructor
    /// sets.
    /// </summary>
    public BoListeningWorkshop() : base() { }

    /// <summary>
    /// The query methods below read InterfaceLanguages from the base class but take their own
    /// disciplineId argument, and that argument is the one passed to the data layer.
    /// </summary>
    public BoListeningWorkshop(SelvivikId disciplineId, string interfaceLanguage) :
        base(disciplineId, interfaceLanguage) { }

    #endregion // Constructors

    #region Methods

    // Inherited
    protected override SerializableDictionary
        <ActivityTypeGroupType, string> BuildActivityTypeGroupNames()
    {
      // Each call allocates a new dictionary, so a caller can change the result without affecting
      // later builds.
      SerializableDictionary<ActivityTypeGroupType, string> localActivityGroupNames =
          new SerializableDictionary<ActivityTypeGroupType, string>();

      // Values are string identifiers keyed by group, one for each group in
      // BuildOrderedActivityTypeGroups.
      localActivityGroupNames.Add(ActivityTypeGroupType.Support,
          "STR_LISTEN_WORKSHOP_MEDIA_TITLE");
      localActivityGroupNames.Add(ActivityTypeGroupType.LinkedExercises,
          "STR_WORKSHOPS_LINKED_EXERCICES");
      return localActivityGroupNames;
    }

    // Inherited
    protected override SerializableDictionary
        <ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles()
    {
      SerializableDictionary<ActivityTypeGroupType, string>
          localActivityTypeGroupPresentationStyle =
          new SerializableDictionary<ActivityTypeGroupType, string>();

      // Support is given a named style, while LinkedExercises on the next entry gets string.Empty
      // instead of a style name.
      localActivityTypeGroupPresentationStyle.Add(ActivityTypeGroupType.Support,
          "Listening_Support");
      localActivityTypeGroupPresentationStyle.Add(ActivityTypeGroupType.
          LinkedExercises, string.Empty);
      return localActivityTypeGroupPresentationStyle;
    }

    // Inherited
    protected override Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups()
    {
      // Insertion order is the group order: Support at index 0, LinkedExercises at index 1.
      Collection<ActivityTypeGroupType> orderedTypeGroup =
          new Collection<ActivityTypeGroupType>();

      orderedTypeGroup.Add(ActivityTypeGroupType.Support);
      orderedTypeGroup.Add(ActivityTypeGroupType.LinkedExercises);

      return orderedTypeGroup;
    }

    /// <summary>
    /// Support lists six activity types and LinkedExercises two, and both of the LinkedExercises
    /// types also appear in the Support list.
    /// </summary>
    protected override SerializableDictionary
        <ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes()
    {
      var localOrderedActivityTypes = new SerializableDictionary
          <ActivityTypeGroupType, OrderedActivityTypes>();

      var orderedActivityTypes = new OrderedActivityTypes();
      orderedActivityTypes.Add(ActivityType.ListeningSpotTheDifference);
      orderedActivityTypes.Add(ActivityType.ListeningFindMistake);
      orderedActivityTypes.Add(ActivityType.AccompanySupports);

      orderedActivityTypes.Add(ActivityType.ListeningComprehension); // PODCAST
      orderedActivityTypes.Add(ActivityType.VideoComprehension);
      orderedActivityTypes.Add(ActivityType.FreeList);               // VIDEO
      // Don't put anything after Support subactivities

      localOrderedActivityTypes.Add(ActivityTypeGroupType.Support, orderedActivityTypes);


      // A new list is assigned rather than adding to the old one, so the Support entry already
      // stored keeps exactly its six types.
      orderedActivityTypes = new OrderedActivityTypes();
      orderedActivityTypes.Add(ActivityType.ListeningComprehension); // PODCAST
      orderedActivityTypes.Add(ActivityType.FreeList);               // VIDEO

      localOrderedActivityTypes.Add(ActivityTypeGroupType.LinkedExercises,
                                    orderedActivityTypes);
      return localOrderedActivityTypes;
    }
    /// <summary>
    /// Gets the primary category items stats.
    /// </summary>
    /// <param name="disciplineId">The discipline (course) identifier.</param>
    /// <param name="level">
    /// Level which the result should be basing upon
    /// </param>
    public Collection<CategoryItem> GetPrimaryCategoryItems(
                                            SelvivikId disciplineId, SelvivikId level)
    {
      // Only a single level id is given, and the range passed to the data layer is built from it.
      LevelRange localLevelRange = new LevelRange(level);
      // Category data from the listening factory is converted by the inherited
      // GetCategoryItemsFromData before it is returned.
      Collection<CategoryData> localSpeakingCategoryData =
          DaListeningFactory.CreateFactory().GetPrimaryCategoryItems(localLevelRange,
          disciplineId, InterfaceLanguages);
      return GetCategoryItemsFromData(localSpeakingCategoryData);
    }

    public Collection<TopicItem> GetTopics(SelvivikId disciplineId,
                                           SelvivikId level,
                                           SelvivikId categoryId)
    {
      LevelRange localLevelRange = new LevelRange(level);
      // Topics are looked up by level range, discipline and category, and the instance's
      // InterfaceLanguages are passed along.
      Collection<TopicData> topics = DaListeningFactory.
          CreateFactory().GetListeningTopics(localLevelRange, disciplineId,
                                          categoryId, InterfaceLanguages);
      Collection<TopicItem> localTopicItems = new Collection<TopicItem>();

      // Converts each TopicData in the order the data layer returned it; an empty result gives an
      // empty collection.
      foreach (TopicData topicData in topics)
      {
        localTopicItems.Add(GetTopicItemFromData(topicData));
      }
      return localTopicItems;
    }

    public Collection<ActivityTypeGroupItem> GetActivityTypeGroups(
                                                            SelvivikId userId,
                                                            SelvivikId disciplineId,
                                                            SelvivikId level,
                                                            SelvivikId topicId)
    {
        LevelRange localLevelRange = new LevelRange(level);

        // The user id is passed after the topic id here, while GetActivities below takes the user
        // id before the topic id.
        Collection<ActivityTypeGroupData> activityTypeGroupData =
            DaListeningFactory.CreateFactory().GetActivitiesGroups(
                localLevelRange, disciplineId, topicId, userId);

        Collection<ActivityTypeGroupItem> activityTypeGroupItems =
            GetActivityTypeGroupItemsFromData(activityTypeGroupData);

        return activityTypeGroupItems;
    }

    public Collection<ActivityInstanceItem> GetActivityInstanceIds(
                                                            SelvivikId userId,
                                                            SelvivikId disciplineId,
                                                            SelvivikId level,
                                                            SelvivikId topicId,
                                                            ActivityTypeGroupType
                                                                activityTypeGroup,
                                                            ActivityType
                                                                activityType)
    {
        LevelRange localLevelRange = new LevelRange(level);

        // Unlike the other queries, these items are returned without conversion; arguments go in
        // as level range, discipline, user, topic, group, then type.
        Collection<ActivityInstanceItem> activityInstanceItems =
            DaListeningFactory.CreateFactory().GetActivities(localLevelRange,
                                                             disciplineId,
                                                             userId,
                                                             topicId,
                                                             activityTypeGroup,
                                                             activityType);
        return activityInstanceItems;
    }
    #endregion // Methods
  }
}
