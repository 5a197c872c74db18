/*
 * Supplies the bonus workshop's free-mode settings and its topic list. The four configuration
 * properties read the matching members of FreeModeConfiguration.BonusWorkshopConfiguration on each
 * access, while the Build overrides produce empty collections. GetTopics turns a level into a
 * LevelRange, fetches topic data through DaBonusFactory filtered by this instance's
 * InterfaceLanguages, and converts each record with the inherited GetTopicItemFromData.
 */
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
	public class BoBonusWorkshop : BoWorkshopBase
    {
        /// <summary>
        /// The getter returns the shared configuration dictionary itself, so changes made through
        /// it are seen by every caller that reads the same configuration.
        /// </summary>
        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
        {
            get
            {
                return FreeModeConfiguration.BonusWorkshopConfiguration.ActivityTypeGroupNames;
            }
        }

        public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
        {
            get
            {
                return FreeModeConfiguration.BonusWorkshopConfiguration.ActivityTypeGroupPresentationStyles;
            }
        }

        protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
        {
            get
            {
                return FreeModeConfiguration.BonusWorkshopConfiguration.OrderedActivityTypeGroups;
            }
        }

        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
        {
            get
            {
                return FreeModeConfiguration.BonusWorkshopConfiguration.OrderedActivityTypes;
            }
        }
        
        public BoBonusWorkshop()
            : base()
        {
        }

        public BoBonusWorkshop(SelvivikId disciplineId, string interfaceLanguage)
            : base(disciplineId, interfaceLanguage)
        {
        }

        /// <summary>
        /// Every Build override returns a new, empty collection on each call, unlike the cultural
        /// workshop, whose overrides fill in group names, styles and activity type orders.
        /// </summary>
        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupNames()
        {
            return new SerializableDictionary<ActivityTypeGroupType, string>();
        }

        protected override SerializableDictionary<ActivityTypeGroupType, string> BuildActivityTypeGroupPresentationStyles()
        {
            return new SerializableDictionary<ActivityTypeGroupType, string>();
        }

        protected override Collection<ActivityTypeGroupType> BuildOrderedActivityTypeGroups()
        {
            return new Collection<ActivityTypeGroupType>();
        }

        protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> BuildOrderedActivityTypes()
        {
            return new SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes>();
        }

         public Collection<TopicItem> GetTopics(SelvivikId disciplineId, SelvivikId level)
        {
            // The single selected level becomes a LevelRange, which is the form the bonus data
            // access call takes.
            LevelRange levelRange = new LevelRange(level);
            Collection<TopicData> topicsData;
            // The disciplineId argument is used here, not any value given to the constructor,
            // while the languages come from this instance.
            topicsData = DaBonusFactory.CreateFactory().GetTopicItems(levelRange, disciplineId, this.InterfaceLanguages);

            Collection<TopicItem> returnValue = new Collection<TopicItem>();
            // Output keeps the order of topicsData, one TopicItem per record, so an empty query
            // gives an empty collection.
            foreach (TopicData topicData in topicsData)
            {
                returnValue.Add(this.GetTopicItemFromData(topicData));
            }
            return returnValue;
        }
    }
}
