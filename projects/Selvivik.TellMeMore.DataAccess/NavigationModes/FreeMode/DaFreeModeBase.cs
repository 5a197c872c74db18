/*
 * Runs the free-mode SQL over the workshop tables and turns the rows into topics, categories,
 * activity counts, activity lists, words, letters and families. Each interface method picks one
 * SQL constant and goes through one of three readers: Read for workshop-item queries,
 * ReadTopicWords for glossary-word queries, or Query directly. All of them end in Query, which
 * opens a connection, adds the parameters that are not null plus the three level-range parameters
 * when a range is given, runs the command and closes the connection in a finally block. The class
 * keeps no fields of its own, so each call stands alone. Topic lists cost one extra query per
 * topic, because MapTopic reads each topic's activity separately.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.Common;
    using Selvivik.Log;
    using Selvivik.TellMeMore.BusinessData.Content.Glossary;
    using Selvivik.TellMeMore.BusinessData.Export;
    using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
    using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
    using Selvivik.TellMeMore.DataAccess.Core;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;

    /// <summary>
    /// Shared free-mode queries behind the workshop readers (DaBonus, DaThematic, DaGrammar ...).
    /// The free-mode content is read from the tables that the other free-mode SQL names:
    /// t_workshops_items (a workshop item of a workshop type for a discipline: topic or category),
    /// j_workshop_item_links (what a workshop item holds at one learning level: a child workshop
    /// item or a reference activity of t_ref_activities) and, for the level ranges, the default
    /// level list of j_learning_levels_lists (row orders MinimumLevel..MaximumLevel).
    /// An item's title is its row of t_workshop_details (p_localized_strings); the glossary words of a
    /// topic, j_workshop_item_words (a word at one learning level, with its lexical family and the letter it is
    /// filed under). The free-mode import, whose data no table holds, raises a DataAccessException.
    /// </summary>
    internal sealed class DaFreeModeBase : DaTool, IDaFreeModeBase
    {
        #region SQL Queries

        /// <summary>
        /// Condition on WIL.learning_levelID: a level of the range within the level list.
        /// </summary>
        private const string LEVEL_IN_RANGE = "WIL.learning_levelID IN (SELECT LLL.learning_levelID FROM j_learning_levels_lists LLL " +
                                              "WHERE LLL.level_listID = @level_listID AND LLL.row_order BETWEEN @minimum_level AND @maximum_level) ";

        /// <summary>
        /// All workshop types that have items in the discipline, at any level; it is run with a
        /// null range, so Query adds no level-list parameters.
        /// </summary>
        private const string SELECT_WORKSHOP_TYPES = "SELECT DISTINCT WI.workshop_item_typeID FROM t_workshops_items WI WHERE WI.disciplineID = @disciplineID";

        /// <summary>
        /// Only the types with at least one link at a level inside the range; DISTINCT folds the
        /// many links of one type into a single row.
        /// </summary>
        private const string SELECT_WORKSHOP_TYPES_IN_RANGE = "SELECT DISTINCT WI.workshop_item_typeID FROM t_workshops_items WI, j_workshop_item_links WIL " +
                                                              "WHERE WI.disciplineID = @disciplineID AND WIL.workshop_itemID = WI.workshop_itemID AND " + LEVEL_IN_RANGE;

        /// <summary>
        /// Workshop items with their titles (the SELECT_... queries below add their tables and conditions).
        /// </summary>
        private const string SELECT_TITLED_ITEMS = "SELECT DISTINCT WI.workshop_itemID, (SELECT D.title_localized_stringID FROM t_workshop_details D " +
                                                   "WHERE D.workshop_itemID = WI.workshop_itemID) AS title_localized_stringID FROM t_workshops_items WI";

        /// <summary>
        /// Items of one workshop type that are no child of another item, with content in the range.
        /// </summary>
        private const string SELECT_BASE_ITEMS = SELECT_TITLED_ITEMS + ", j_workshop_item_links WIL " +
                                                 "WHERE WI.workshop_item_typeID = @workshop_item_typeID AND WI.disciplineID = @disciplineID " +
                                                 "AND WIL.workshop_itemID = WI.workshop_itemID AND " + LEVEL_IN_RANGE +
                                                 "AND NOT EXISTS (SELECT 1 FROM j_workshop_item_links PARENT WHERE PARENT.objectID = WI.workshop_itemID) " +
                                                 "ORDER BY WI.workshop_itemID";

        /// <summary>
        /// Items of one workshop type that hold reference activities within the range (a did-you-know item: the
        /// vocabulary workshop's family, the cultural workshop's category, whose activities the page lists).
        /// </summary>
        private const string SELECT_DID_YOU_KNOW_ITEMS = SELECT_TITLED_ITEMS + ", j_workshop_item_links WIL, t_ref_activities A WHERE WI.workshop_item_typeID = @workshop_item_typeID " +
            "AND WI.disciplineID = @disciplineID AND WIL.workshop_itemID = WI.workshop_itemID AND WIL.objectID = A.ref_activityID AND " + LEVEL_IN_RANGE +
            "ORDER BY WI.workshop_itemID";

        /// <summary>
        /// Items of one workshop type linked under the parent item within the range.
        /// </summary>
        private const string SELECT_CHILDREN_ITEMS = SELECT_TITLED_ITEMS + ", j_workshop_item_links WIL " +
                                                     "WHERE WI.workshop_item_typeID = @workshop_item_typeID AND WI.disciplineID = @disciplineID " +
                                                     "AND WIL.workshop_itemID = @parentID AND WIL.objectID = WI.workshop_itemID AND " + LEVEL_IN_RANGE +
                                                     "ORDER BY WI.workshop_itemID";

        private const string SELECT_ITEM = SELECT_TITLED_ITEMS + " WHERE WI.workshop_itemID = @workshop_itemID AND WI.workshop_item_typeID = @workshop_item_typeID";

        /// <summary>
        /// Reference activities linked under the item within the range, with their type and item count.
        /// </summary>
        private const string SELECT_ACTIVITIES = "SELECT DISTINCT A.ref_activityID, A.activity_typeID, A.activity_items_count " +
                                                 "FROM j_workshop_item_links WIL, t_ref_activities A, t_workshops_items WI " +
                                                 "WHERE WIL.workshop_itemID = @workshop_itemID AND WIL.objectID = A.ref_activityID " +
                                                 "AND WI.workshop_itemID = WIL.workshop_itemID AND WI.workshop_item_typeID = @workshop_item_typeID " +
                                                 "AND WI.disciplineID = @disciplineID AND " + LEVEL_IN_RANGE +
                                                 "ORDER BY A.ref_activityID";

        /// <summary>
        /// The reference activity a topic holds (a bonus topic is one activity).
        /// </summary>
        private const string SELECT_TOPIC_ACTIVITY = "SELECT A.ref_activityID, A.activity_typeID FROM j_workshop_item_links WIL, t_ref_activities A " +
                                                     "WHERE WIL.workshop_itemID = @workshop_itemID AND WIL.objectID = A.ref_activityID ORDER BY A.ref_activityID";

        /// <summary>
        /// Filters on one exact learning level instead of a level range, and has no type or
        /// discipline condition, so only the item and level parameters are bound.
        /// </summary>
        private const string SELECT_ACTIVITIES_FOR_EXPORT = "SELECT DISTINCT A.ref_activityID, A.activity_typeID " +
                                                            "FROM j_workshop_item_links WIL, t_ref_activities A " +
                                                            "WHERE WIL.workshop_itemID = @workshop_itemID AND WIL.learning_levelID = @learning_levelID " +
                                                            "AND WIL.objectID = A.ref_activityID ORDER BY A.ref_activityID";

        /// <summary>
        /// The glossary words of a topic within the range; a family and a letter narrow them when given
        /// (TOPIC_WORDS_OF_FAMILY, TOPIC_WORDS_OF_LETTER).
        /// </summary>
        private const string TOPIC_WORDS = "FROM j_workshop_item_words WIL WHERE WIL.workshop_itemID = @workshop_itemID AND " + LEVEL_IN_RANGE;

        /// <summary>
        /// Appended right after LEVEL_IN_RANGE, whose trailing space keeps the words apart; this
        /// fragment and TOPIC_WORDS_OF_LETTER end with a space for the same reason, so ORDER BY can
        /// follow directly.
        /// </summary>
        private const string TOPIC_WORDS_OF_FAMILY = "AND WIL.lexical_familyID = @lexical_familyID ";

        private const string TOPIC_WORDS_OF_LETTER = "AND WIL.letter = @letter ";

        #endregion

        #region IDaDataReader Implementation

        TopicData IDaDataReader<TopicData>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not implemented");
        }

        Collection<TopicData> IDaDataReader<TopicData>.SelectAll()
        {
            throw new DataAccessException("Method not implemented");
        }

        #endregion

        #region IDaFreeModeBase Implementation

        bool IDaFreeModeBase.ImportFreeMode(BusinessData.FreeMode.Exploitation.FreeMode freeMode)
        {
            throw new DataAccessException("The free mode import is not available: no table holds the imported free mode.");
        }

        Collection<WorkshopType> IDaFreeModeBase.GetAvailableWorkshopItemsTypes(LevelRange range, SelvivikId disciplineId)
        {
            // LEVEL_IN_RANGE needs @level_listID, @minimum_level and @maximum_level; Query adds
            // them from the range.
            return ReadWorkshopTypes(SELECT_WORKSHOP_TYPES_IN_RANGE, range, disciplineId);
        }

        Collection<WorkshopType> IDaFreeModeBase.GetAvailableWorkshopItemsTypes(SelvivikId disciplineId)
        {
            // The null range keeps Query from adding level parameters, which SELECT_WORKSHOP_TYPES
            // has no placeholders for.
            return ReadWorkshopTypes(SELECT_WORKSHOP_TYPES, null, disciplineId);
        }

        bool IDaFreeModeBase.CheckContentAvaibility(LevelRange range, SelvivikId disciplineId)
        {
            // Runs the same query as the range overload of GetAvailableWorkshopItemsTypes, so the
            // result is true exactly when that method would return at least one type.
            return ReadWorkshopTypes(SELECT_WORKSHOP_TYPES_IN_RANGE, range, disciplineId).Count > 0;
        }

        Collection<TopicData> IDaFreeModeBase.GetBaseTopicItems(WorkshopType workshopType, LevelRange range, SelvivikId discplineId, Collection<string> requiredLanguages)
        {
            Collection<TopicData> topics = new Collection<TopicData>();
            // No item id is passed, so Read binds no @workshop_itemID or @parentID;
            // SELECT_BASE_ITEMS keeps only the items that no link names as a child.
            foreach (DataRow dr in Read("GetBaseTopicItems", SELECT_BASE_ITEMS, workshopType, range, discplineId, null))
            {
                topics.Add(MapTopic(dr, requiredLanguages));
            }
            return topics;
        }

        TopicData IDaFreeModeBase.GetTopicItem(SelvivikId topicId, WorkshopType type, Collection<string> requiredLanguages)
        {
            // A null range and a null discipline mean only the type and id are bound, so the topic
            // is found whatever its levels and discipline.
            DataRowCollection rows = Read("GetTopicItem", SELECT_ITEM, type, null, null, topicId);
            // Query returns an empty row collection rather than null when nothing matches, so this
            // count check is how a missing topic shows.
            if (rows.Count == 0)
            {
                throw new DataAccessRecordNotFoundException("No topic " + topicId + " in the workshop " + type);
            }
            return MapTopic(rows[0], requiredLanguages);
        }

        Collection<TopicData> IDaFreeModeBase.GetChildrenTopicItems(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId parentTopicId, Collection<string> requiredLanguages)
        {
            Collection<TopicData> topics = new Collection<TopicData>();
            // Read binds parentTopicId as @parentID because the query is SELECT_CHILDREN_ITEMS.
            foreach (DataRow dr in Read("GetChildrenTopicItems", SELECT_CHILDREN_ITEMS, workshopType, range, disciplineId, parentTopicId))
            {
                topics.Add(MapTopic(dr, requiredLanguages));
            }
            return topics;
        }

        Collection<CategoryData> IDaFreeModeBase.GetBaseCategoryItems(WorkshopType workshopType, LevelRange range, SelvivikId discplineId, Collection<string> requiredLanguages)
        {
            // Uses the same query as GetBaseTopicItems, but MapCategories fills only the id and
            // title and runs no activity lookup per row.
            return MapCategories(Read("GetBaseCategoryItems", SELECT_BASE_ITEMS, workshopType, range, discplineId, null), requiredLanguages);
        }

        Collection<CategoryData> IDaFreeModeBase.GetBaseDidYouKnowTypesItems(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages)
        {
            // Unlike the base items, these are not limited to items that are no child of another
            // item; any item of the type with a reference activity in the range is listed.
            return MapCategories(Read("GetBaseDidYouKnowTypesItems", SELECT_DID_YOU_KNOW_ITEMS, workshopType, range, disciplineId, null), requiredLanguages);
        }

        Collection<CategoryData> IDaFreeModeBase.GetChildrenCategoryItems(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId parentCategoryId, Collection<string> requiredLanguages)
        {
            return MapCategories(Read("GetChildrenCategoryItems", SELECT_CHILDREN_ITEMS, workshopType, range, disciplineId, parentCategoryId), requiredLanguages);
        }

        /// <summary>
        /// Builds at most one group and counts the item's activities per activity type. For
        /// example, rows typed X, Y, X give the entries X with 2 instances and Y with 1. With no
        /// rows, the result is an empty collection rather than a group with no entries.
        /// </summary>
        Collection<ActivityTypeGroupData> IDaFreeModeBase.GetActivitiesGroups(WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId parentTopicId, SelvivikId userId)
        {
            Collection<ActivityTypeGroupData> groups = new Collection<ActivityTypeGroupData>();
            ActivityTypeGroupData group = new ActivityTypeGroupData();
            foreach (DataRow dr in Read("GetActivitiesGroups", SELECT_ACTIVITIES, workshopType, range, disciplineId, parentTopicId))
            {
                ActivityType activityType = StringToEnum<ActivityType>(dr["activity_typeID"].ToString(), true);
                ActivityTypeData typeData = null;
                // Linear search over the entries seen so far; each type is added only once below,
                // so at most one entry matches.
                foreach (ActivityTypeData existing in group.ActivityTypeDataList)
                {
                    if (existing.TypeOfActivity == activityType)
                    {
                        typeData = existing;
                    }
                }
                if (typeData == null)
                {
                    typeData = new ActivityTypeData();
                    typeData.TypeOfActivity = activityType;
                    group.ActivityTypeDataList.Add(typeData);
                }
                // A newly made entry starts at the default count and is incremented here like an
                // existing one, so the first row of a type leaves it at 1.
                typeData.ActivityInstancesCount++;
            }
            // Callers get an empty collection, never an empty group.
            if (group.ActivityTypeDataList.Count > 0)
            {
                groups.Add(group);
            }
            return groups;
        }

        Collection<ActivityInstanceItem> IDaFreeModeBase.GetActivities(WorkshopType workshopTypeId, LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
        {
            // The category's linked activities of the requested type, numbered in ref_activityID
            // order; GetActivitiesExclusive and GetActivitiesForAllGroups read them through the
            // same ReadActivities call.
            return ReadActivities("GetActivities", workshopTypeId, range, disciplineId, categoryId, activityType);
        }

        Collection<ActivityInstanceItem> IDaFreeModeBase.GetActivitiesExclusive(WorkshopType workshopTypeId, LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityTypeGroupType activityTypeGroup, ActivityType activityType)
        {
            return ReadActivities("GetActivitiesExclusive", workshopTypeId, range, disciplineId, categoryId, activityType);
        }

        Collection<ActivityInstanceItem> IDaFreeModeBase.GetActivitiesForAllGroups(WorkshopType workshopTypeId, LevelRange range, SelvivikId disciplineId, SelvivikId userId, SelvivikId categoryId, ActivityType activityType)
        {
            return ReadActivities("GetActivitiesForAllGroups", workshopTypeId, range, disciplineId, categoryId, activityType);
        }

        /// <summary>
        /// Builds one group per child item of parentTopicId, holding the activity-type counts of
        /// that child's own activities. Each child costs a separate query. A child without
        /// activities still gets a group, with an empty type list.
        /// </summary>
        Collection<CategoryTypeGroupData> IDaFreeModeBase.GetActivitiesGroupsByCategory(WorkshopType workshopType, TypeOfIndexedItemGroup workshopGroupItemTypeID, LevelRange range, SelvivikId disciplineId, SelvivikId parentTopicId, SelvivikId userId, Collection<string> requiredLanguages)
        {
            Collection<CategoryTypeGroupData> groups = new Collection<CategoryTypeGroupData>();
            foreach (DataRow child in Read("GetActivitiesGroupsByCategory", SELECT_CHILDREN_ITEMS, workshopType, range, disciplineId, parentTopicId))
            {
                CategoryTypeGroupData group = new CategoryTypeGroupData();
                group.Id = new SelvivikId(child["workshop_itemID"].ToString());
                // The cast is needed because GetActivitiesGroups is an explicit interface
                // implementation and can only be called through IDaFreeModeBase.
                foreach (ActivityTypeGroupData typeGroup in ((IDaFreeModeBase)this).GetActivitiesGroups(workshopType, range, disciplineId, group.Id, userId))
                {
                    foreach (ActivityTypeData typeData in typeGroup.ActivityTypeDataList)
                    {
                        group.ActivityTypeDataList.Add(typeData);
                    }
                }
                groups.Add(group);
            }
            return groups;
        }

        Collection<ActivityInformation> IDaFreeModeBase.GetActivitiesByTopicForExportation(SelvivikId topicId, SelvivikId levelId)
        {
            Collection<ActivityInformation> activities = new Collection<ActivityInformation>();
            // Calls Query directly with a null range, because the export query filters on one
            // learning level instead of LEVEL_IN_RANGE.
            foreach (DataRow dr in Query("GetActivitiesByTopicForExportation", SELECT_ACTIVITIES_FOR_EXPORT, null, BuildSqlParameter("workshop_itemID", DbType.String, topicId.ToString()),
                                         BuildSqlParameter("learning_levelID", DbType.String, levelId.ToString())))
            {
                activities.Add(new ActivityInformation(new SelvivikId(dr["ref_activityID"].ToString()),
                                                       StringToEnum<ActivityType>(dr["activity_typeID"].ToString(), true)));
            }
            return activities;
        }

        Collection<SelvivikId> IDaFreeModeBase.GetWords(SelvivikId topicId, SelvivikId familyId, string letter, LevelRange range)
        {
            // An empty familyId leaves out the family filter, and a null letter leaves out the
            // letter filter (see ReadTopicWords).
            return ReadIds(ReadTopicWords("GetWords", "SELECT DISTINCT WIL.wordID ", "ORDER BY WIL.wordID", topicId, familyId, letter, range), "wordID");
        }

        /// <summary>
        /// The letters under which the topic has words (each available).
        /// </summary>
        Collection<LetterAvailability> IDaFreeModeBase.GetAlphabetAvailabilitiesForFilter(SelvivikId topicId, SelvivikId familyId, LevelRange range)
        {
            // No letter filter is applied here, so the result holds every distinct letter of the
            // topic's words in the range, narrowed by the family when one is given.
            Collection<LetterAvailability> availabilities = new Collection<LetterAvailability>();
            foreach (DataRow dr in ReadTopicWords("GetAlphabetAvailabilitiesForFilter", "SELECT DISTINCT WIL.letter ", "ORDER BY WIL.letter", topicId, familyId, null, range))
            {
                LetterAvailability availability = new LetterAvailability();
                availability.Letter = dr["letter"].ToString();
                // Only letters that have words come back from the query, so every entry built here
                // is available.
                availability.Available = true;
                availabilities.Add(availability);
            }
            return availabilities;
        }

        Collection<SelvivikId> IDaFreeModeBase.GetFamilies(SelvivikId topicId, LevelRange range)
        {
            // Neither family nor letter narrows this query, so it returns every family of the
            // topic's words in the range.
            return ReadIds(ReadTopicWords("GetFamilies", "SELECT DISTINCT WIL.lexical_familyID ", "ORDER BY WIL.lexical_familyID", topicId, null, null, range), "lexical_familyID");
        }

        int IDaFreeModeBase.GetWordsCount(SelvivikId topicId, SelvivikId familyId, LevelRange range)
        {
            // An aggregate needs no ordering, so an empty orderBy is passed; the count is read
            // from the first returned row's words_count column.
            return Convert.ToInt32(ReadTopicWords("GetWordsCount", "SELECT COUNT(DISTINCT WIL.wordID) AS words_count ", "", topicId, familyId, null, range)[0]["words_count"]);
        }

        Collection<SelvivikId> IDaFreeModeBase.GetWords(SelvivikId topicId, SelvivikId familyId, LevelRange range)
        {
            // Same query as the letter overload with a null letter, so all letters are included.
            return ReadIds(ReadTopicWords("GetWords", "SELECT DISTINCT WIL.wordID ", "ORDER BY WIL.wordID", topicId, familyId, null, range), "wordID");
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs a query over the glossary words of a topic within the range; the family (when not empty) and the
        /// letter (when not null) narrow them.
        /// </summary>
        private DataRowCollection ReadTopicWords(string methodName, string select, string orderBy, SelvivikId topicId, SelvivikId familyId, string letter, LevelRange range)
        {
            // The family filter is used only when familyId is neither null nor empty; the letter
            // filter is used for any letter that is not null.
            bool ofFamily = !SelvivikId.IsNullOrEmpty(familyId);
            // The SQL text and the parameter list are built from the same two conditions, so every
            // placeholder has its parameter and the unused ones are passed as null, which Query
            // drops. For example, with no family and letter B the text is select, TOPIC_WORDS,
            // TOPIC_WORDS_OF_LETTER, orderBy, with @workshop_itemID, @letter and the three range
            // parameters.
            return Query(methodName, select + TOPIC_WORDS + (ofFamily ? TOPIC_WORDS_OF_FAMILY : "") + (letter == null ? "" : TOPIC_WORDS_OF_LETTER) + orderBy, range,
                         BuildSqlParameter("workshop_itemID", DbType.String, topicId.ToString()),
                         ofFamily ? BuildSqlParameter("lexical_familyID", DbType.String, familyId.ToString()) : null,
                         letter == null ? null : BuildSqlParameter("letter", DbType.String, letter));
        }

        /// <summary>
        /// Keeps the row order, so an ORDER BY in the query carries through to the ids.
        /// </summary>
        private static Collection<SelvivikId> ReadIds(DataRowCollection rows, string column)
        {
            Collection<SelvivikId> ids = new Collection<SelvivikId>();
            foreach (DataRow dr in rows)
            {
                ids.Add(new SelvivikId(dr[column].ToString()));
            }
            return ids;
        }

        /// <summary>
        /// Logs under GetAvailableWorkshopItemsTypes whichever caller it serves, including
        /// CheckContentAvaibility, and converts each workshop_item_typeID text to a WorkshopType.
        /// </summary>
        private Collection<WorkshopType> ReadWorkshopTypes(string query, LevelRange range, SelvivikId disciplineId)
        {
            Collection<WorkshopType> types = new Collection<WorkshopType>();
            foreach (DataRow dr in Query("GetAvailableWorkshopItemsTypes", query, range, BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString())))
            {
                types.Add(StringToEnum<WorkshopType>(dr["workshop_item_typeID"].ToString(), true));
            }
            return types;
        }

        /// <summary>
        /// Runs one of the workshop item queries; discipline and item are passed only when not null.
        /// </summary>
        private DataRowCollection Read(string methodName, string query, WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId itemId)
        {
            // The type parameter is always added; MapTopic passes WorkshopType.Undefined. The id
            // parameter name is chosen by comparing the query text: SELECT_CHILDREN_ITEMS gets
            // @parentID, and every other query gets @workshop_itemID.
            return Query(methodName, query, range, BuildSqlParameter("workshop_item_typeID", DbType.String, workshopType.ToString()),
                         disciplineId == null ? null : BuildSqlParameter("disciplineID", DbType.String, disciplineId.ToString()),
                         itemId == null ? null : BuildSqlParameter(query == SELECT_CHILDREN_ITEMS ? "parentID" : "workshop_itemID", DbType.String, itemId.ToString()));
        }

        /// <summary>
        /// Runs a free-mode query (logged under the method's name) with its parameters that are not null, and the
        /// range's (LEVEL_IN_RANGE) when a range is given.
        /// </summary>
        private DataRowCollection Query(string methodName, string query, LevelRange range, params DbParameter[] parameters)
        {
            // The Entering and End debug lines always come in pairs, because the End line is
            // written in the finally block.
            LogDAFactory.Current.Debug("Entering IDaFreeModeBase." + methodName);
            // Declared outside the try so that the finally block can hand it to CloseDBConnection
            // whether the query succeeded or threw.
            DbConnection connection = null;
            try
            {
                connection = SelectAndOpenConnection();
                using (DbCommand command = DefineQuery(connection, query))
                {
                    // Array.FindAll drops the null entries, which lets callers pass null for
                    // optional parameters instead of building separate lists.
                    command.Parameters.AddRange(Array.FindAll(parameters, parameter => parameter != null));
                    // Queries without LEVEL_IN_RANGE are called here with a null range, so no
                    // level parameters are bound for them.
                    if (range != null)
                    {
                        command.Parameters.Add(BuildSqlParameter("level_listID", DbType.String, range.LevelListId.ToString()));
                        // The bounds go into a BETWEEN on row_order, which includes both ends:
                        // minimum 2 and maximum 4 select the levels at row orders 2, 3 and 4.
                        command.Parameters.Add(BuildSqlParameter("minimum_level", DbType.Int32, range.MinimumLevel));
                        command.Parameters.Add(BuildSqlParameter("maximum_level", DbType.Int32, range.MaximumLevel));
                    }
                    DataView dv = ExecuteDataView(command);
                    // An empty view gives the rows of a new empty DataTable, so callers can always
                    // test Count and index rows without a null check.
                    return IsDataViewEmpty(dv) ? new DataTable().Rows : dv.Table.Rows;
                }
            }
            catch (DataAccessException)
            {
                // A DataAccessException is rethrown unchanged, so it is not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, including failures while opening the connection or building
                // parameters, is wrapped with the method name and keeps the original exception as
                // the inner exception.
                throw new DataAccessException("Error in IDaFreeModeBase." + methodName, ex);
            }
            finally
            {
                // Runs after the command's using block has disposed the command, on success and on
                // failure alike.
                CloseDBConnection(connection);
                LogDAFactory.Current.Debug("End of IDaFreeModeBase." + methodName);
            }
        }

        /// <summary>
        /// Filters the rows by activity type in code, not in SQL. OrderNumber is the position among
        /// the kept rows, starting at 0. For example, rows typed X, Y, X asked for X give two items
        /// numbered 0 and 1.
        /// </summary>
        private Collection<ActivityInstanceItem> ReadActivities(string methodName, WorkshopType workshopType, LevelRange range, SelvivikId disciplineId, SelvivikId categoryId, ActivityType activityType)
        {
            Collection<ActivityInstanceItem> activities = new Collection<ActivityInstanceItem>();
            foreach (DataRow dr in Read(methodName, SELECT_ACTIVITIES, workshopType, range, disciplineId, categoryId))
            {
                if (StringToEnum<ActivityType>(dr["activity_typeID"].ToString(), true) == activityType)
                {
                    ActivityInstanceItem item = new ActivityInstanceItem();
                    item.ActivityInstanceId = new SelvivikId(dr["ref_activityID"].ToString());
                    item.OrderNumber = activities.Count;
                    activities.Add(item);
                }
            }
            return activities;
        }

        /// <summary>
        /// A topic with the type and id of the first reference activity it holds.
        /// </summary>
        private TopicData MapTopic(DataRow dr, Collection<string> requiredLanguages)
        {
            TopicData topic = new TopicData();
            topic.Id = new SelvivikId(dr["workshop_itemID"].ToString());
            DaLocalizedStringFactory.CreateFactory().FillInLocalizedString(topic.LocalizedText, new SelvivikId(dr["title_localized_stringID"].ToString()), requiredLanguages);
            // No range and no discipline are passed, so the activity is looked up over all levels;
            // only the first row by ref_activityID is used.
            DataRowCollection activities = Read("MapTopic", SELECT_TOPIC_ACTIVITY, WorkshopType.Undefined, null, null, topic.Id);
            // Without any linked activity, ActivityInstanceId and TypeOfActivity keep whatever
            // values a new TopicData has.
            if (activities.Count > 0)
            {
                topic.ActivityInstanceId = new SelvivikId(activities[0]["ref_activityID"].ToString());
                topic.TypeOfActivity = StringToEnum<ActivityType>(activities[0]["activity_typeID"].ToString(), true);
            }
            return topic;
        }

        /// <summary>
        /// Fills only the id and the localized title of each row, in row order; unlike MapTopic, it
        /// runs no further query.
        /// </summary>
        private static Collection<CategoryData> MapCategories(DataRowCollection rows, Collection<string> requiredLanguages)
        {
            Collection<CategoryData> categories = new Collection<CategoryData>();
            foreach (DataRow dr in rows)
            {
                CategoryData category = new CategoryData();
                category.Id = new SelvivikId(dr["workshop_itemID"].ToString());
                DaLocalizedStringFactory.CreateFactory().FillInLocalizedString(category.LocalizedText, new SelvivikId(dr["title_localized_stringID"].ToString()), requiredLanguages);
                categories.Add(category);
            }
            return categories;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Each constructor forwards to the matching DaTool constructor; this class adds no state
        /// of its own.
        /// </summary>
        public DaFreeModeBase()
        {
        }

        public DaFreeModeBase(bool needTransaction) : base(needTransaction)
        {
        }

        public DaFreeModeBase(DbTransaction reusableTransaction) : base(reusableTransaction)
        {
        }

        #endregion
    }
}
