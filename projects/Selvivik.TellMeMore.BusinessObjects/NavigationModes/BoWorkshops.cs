using System;
using System.Collections.ObjectModel;
using System.Text;

using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.DataAccess.Synthesis;
using Selvivik.TellMeMore.BusinessObjects.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.DataAccess.Product;
using Selvivik.TellMeMore.BusinessObjects.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.NavigationModes
{
  /// <summary>
  /// Allows access to the Free Mode's workshops data.
  /// </summary>
  public class BoWorkshops : BoWorkshopBase
  {
    /// <summary>
    /// Allows access to the initial workshop items.
    /// </summary>
    /// <returns></returns>
    public Collection<WorkshopData> WorkshopNodes
    {
      get
      {
        // Returns the tree held by FreeModeConfiguration, not a fresh copy from BuildWorkshops, so
        // changes to the returned items are seen by every later filter pass that reads
        // WorkshopNodes.
        return FreeModeConfiguration.WorkshopNodes;
      }
    }

    #region Mapping properties

    /// <summary>
    /// Association between an ActivityTypeGroup and its human readable name.
    /// </summary>
    public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupNames
    {
      get
      {
        // The workshop list has no activity type groups of its own; any base class path that reads
        // these mappings on a BoWorkshops instance fails with NotSupportedException.
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Association between an ActivityTypeGroup and the presentation style to use.
    /// </summary>
    public override SerializableDictionary<ActivityTypeGroupType, string> ActivityTypeGroupPresentationStyles
    {
      get
      {
        // Same rule as ActivityTypeGroupNames: presentation styles for activity type groups apply
        // only to a single workshop, not to the workshop list.
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Sort order of activity type groups.
    /// </summary>
    protected override Collection<ActivityTypeGroupType> OrderedActivityTypeGroups
    {
      get
      {
        // Throws for the same reason; callers must not sort activity type groups through this
        // class.
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Sort order of activity types for each activity type group.
    /// </summary>
    protected override SerializableDictionary<ActivityTypeGroupType, OrderedActivityTypes> OrderedActivityTypes
    {
      get
      {
        // Throws for the same reason; per-group activity order belongs to single workshop classes
        // such as BoWritingWorkshop.
        throw new NotSupportedException();
      }
    }

    #endregion //Mapping properties

    /// <summary>
    /// Do not use.
    /// </summary>
    protected BoWorkshops()
    {
    }

    /// <summary>
    /// Initialize a new instance of BoWorkshops.
    /// </summary>
    /// <param name="disciplineId">The id of the discipline for which we want to manipulates business objects.</param>
    /// <param name="interfaceLanguage">The interface language.</param>
    /// <returns></returns>
    public BoWorkshops(SelvivikId disciplineId, string interfaceLanguage) : base(disciplineId, interfaceLanguage)
    {
    }


    /// <summary>
    /// Build a thematic workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildThematicWorkshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkTheme;

      // The title and description hold resource ids, not text; GetTextFromTextData resolves them
      // later in the first interface language.
      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_THEMATIC_WORKSHOP_TITLE";
      workshop.Description.ResourceId = "STR_FREE_MODE_HOME_THEMATIC_WORKSHOP_DESCRIPTION";

      return workshop;
    }

    /// <summary>
    /// Build a bonus workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildBonuskshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkWorkshopBonus;

      // The bonus workshop sets no Description resource id, so its description resolves to an
      // empty string unless localized text is present.
      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_FREE_DIALOG_ACCESS_TITLE";

      return workshop;
    }

    /// <summary>
    /// Build a grammar workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildGrammarWorkshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkGrammar;

      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_GRAMMAR_WORKSHOP_TITLE";
      workshop.Description.ResourceId = "STR_FREE_MODE_HOME_GRAMMAR_WORKSHOP_DESCRIPTION";

      return workshop;
    }

    /// <summary>
    /// Build a vocabular workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildVocabularWorkshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkVocabulary;

      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_VOCABULARY_WORKSHOP_TITLE";
      workshop.Description.ResourceId = "STR_FREE_MODE_HOME_VOCABULARY_WORKSHOP_DESCRIPTION";

      return workshop;
    }

    /// <summary>
    /// Build a speaking workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildSpeakingWorkshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkSpeak;

      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_SPEAK_WORKSHOP_TITLE";
      workshop.Description.ResourceId = "STR_FREE_MODE_HOME_SPEAK_WORKSHOP_DESCRIPTION";

      return workshop;
    }

    /// <summary>
    /// Build a listening workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildListeningWorkshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkHear;

      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_LISTEN_WORKSHOP_TITLE";
      workshop.Description.ResourceId = "STR_FREE_MODE_HOME_LISTEN_WORKSHOP_DESCRIPTION";

      return workshop;
    }

    /// <summary>
    /// Build a writing workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildWritingWorkshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkWrite;

      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_WRITE_WORKSHOP_TITLE";
      workshop.Description.ResourceId = "STR_FREE_MODE_HOME_WRITE_WORKSHOP_DESCRIPTION";

      return workshop;
    }

    /// <summary>
    /// Build a cultural workshop.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildCulturalWorkshop()
    {
      WorkshopData workshop = new WorkshopData();

      workshop.PresentationStyle = string.Empty;
      workshop.TypeOfWorkshop = WorkshopType.WkCulture;

      workshop.Title.ResourceId = "STR_FREE_MODE_HOME_CULTURE_WORKSHOP_TITLE";
      workshop.Description.ResourceId = "STR_FREE_MODE_HOME_CULTURE_WORKSHOP_DESCRIPTION";

      return workshop;
    }

    /// <summary>
    /// Build a competences workshop group.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildCompetencesWorkshopGroup()
    {
      WorkshopData workshopGroup = new WorkshopData();

      workshopGroup.PresentationStyle = "Competences";
      // WkAmz marks a group node. GetWorkshopItem never filters it by availability itself; the
      // group is dropped only when none of its children are available.
      workshopGroup.TypeOfWorkshop = WorkshopType.WkAmz;

      workshopGroup.Title.ResourceId = "STR_FREE_MODE_HOME_SKILL_SECTION_TITLE";

      // Child order here is the display order of workshops inside the group, because the filter
      // and synthesis passes keep the source order.
      workshopGroup.WorkshopItems.Add(BuildGrammarWorkshop());
      workshopGroup.WorkshopItems.Add(BuildVocabularWorkshop());

      return workshopGroup;
    }

    /// <summary>
    /// Build a communication workshop group.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildCommunicationWorkshopGroup()
    {
      WorkshopData workshopGroup = new WorkshopData();

      workshopGroup.PresentationStyle = "Communication";
      workshopGroup.TypeOfWorkshop = WorkshopType.WkAmz;

      workshopGroup.Title.ResourceId = "STR_FREE_MODE_HOME_COMMUNICATION_SECTION_TITLE";

      workshopGroup.WorkshopItems.Add(BuildSpeakingWorkshop());
      workshopGroup.WorkshopItems.Add(BuildListeningWorkshop());
      workshopGroup.WorkshopItems.Add(BuildWritingWorkshop());

      return workshopGroup;
    }

    /// <summary>
    /// Build a cultural workshop group.
    /// </summary>
    /// <returns></returns>
    private static WorkshopData BuildCulturalWorkshopGroup()
    {
      WorkshopData workshopGroup = new WorkshopData();

      workshopGroup.PresentationStyle = "Cultural";
      workshopGroup.TypeOfWorkshop = WorkshopType.WkAmz;

      workshopGroup.Title.ResourceId = "STR_FREE_MODE_HOME_CULTURE_SECTION_TITLE";

      workshopGroup.WorkshopItems.Add(BuildCulturalWorkshop());

      return workshopGroup;
    }

    /// <summary>
    /// Build the initial workshop items.
    /// </summary>
    /// <returns></returns>
    public static Collection<WorkshopData> BuildWorkshops()
    {
      // The order of the top-level nodes added below is the order of the home list and of the
      // synthesis groups built from it.
      Collection<WorkshopData> workshops = new Collection<WorkshopData>();

      // 1 ** WorkshopItem : Thematic workshop
      workshops.Add(BuildThematicWorkshop());

      // 2 ** WorkshopItem : Bonus workshop
      workshops.Add(BuildBonuskshop());

      // 3 ** WorkshopItem : Competences workshop group
      workshops.Add(BuildCompetencesWorkshopGroup());

      // 4 ** WorkshopItem : Communication workshop group
      workshops.Add(BuildCommunicationWorkshopGroup());

      // 5 ** WorkshopItem : Cultural workshop group
      workshops.Add(BuildCulturalWorkshopGroup());

      return workshops;
    }


    /// <summary>
    /// Get a Text from a TextData.
    /// </summary>
    /// <returns></returns>
    protected string GetTextFromTextData(TextData textData)
    {
      // Localized text takes precedence over the resource id. If no entry matches,
      // GetStringForLanguages picks from InterfaceLanguages in that list's order.
      if(textData.LocalizedText.Count != 0)
      {
        return textData.LocalizedText.GetStringForLanguages(InterfaceLanguages);
      }
      else if(!string.IsNullOrEmpty(textData.ResourceId))
      {
        // A resource string is looked up only in the first interface language, so
        // InterfaceLanguages must hold at least one entry.
        return Strings.Instance.GetString(textData.ResourceId, InterfaceLanguages[0]);
      }
      else
      {
        // A node with neither localized text nor a resource id gets an empty string rather than
        // null.
        return string.Empty;
      }
    }

    /// <summary>
    /// Get a WorkshopItem from a WorkshopData, keeping only available workshops.
    /// </summary>
    /// <returns></returns>
    private WorkshopItem GetWorkshopItem(WorkshopData workshopData, Collection<WorkshopType> availableWorkshops)
    {
      // Leaf workshops missing from the available types are dropped. Groups pass this check and
      // are judged after their children are filtered.
      if(workshopData.TypeOfWorkshop != WorkshopType.WkAmz
        && !availableWorkshops.Contains(workshopData.TypeOfWorkshop))
      {
        return null;
      }

      WorkshopItem localWorkshopItem = new WorkshopItem();

      localWorkshopItem.PresentationStyle = workshopData.PresentationStyle;
      localWorkshopItem.TypeOfWorkshop = workshopData.TypeOfWorkshop;
      localWorkshopItem.Title = GetTextFromTextData(workshopData.Title);
      localWorkshopItem.Description = GetTextFromTextData(workshopData.Description);

      foreach(WorkshopData subWorkshopData in workshopData.WorkshopItems)
      {
        // Recursive, so nested groups are filtered the same way at any depth.
        WorkshopItem localSubWorkshopItem = GetWorkshopItem(subWorkshopData, availableWorkshops);

        if(localSubWorkshopItem != null)
        {
          localWorkshopItem.WorkshopItems.Add(localSubWorkshopItem);
        }
      }

      // parent is a group of workshops, but this group has no workshop; the result is null
      if((workshopData.TypeOfWorkshop == WorkshopType.WkAmz) && (localWorkshopItem.WorkshopItems.Count == 0))
      {
        // For example, if the database lists only WkGrammar, the Competences group keeps one
        // child, and the Communication and Cultural groups return null and disappear.
        return null;
      }

      return localWorkshopItem;
    }

    /// <summary>
    /// Get the WorkshopItemBos containing available WorkshopItem.
    /// </summary>
    /// <returns></returns>
    protected Collection<WorkshopItem> GetWorkshopItemsMatchingAvailableWorkshops(Collection<WorkshopType> availableWorkshops)
    {
      Collection<WorkshopItem> workshopItems = new Collection<WorkshopItem>();

      // Walks the configured tree, so a workshop type that the database reports but the
      // configuration lacks never appears.
      foreach(WorkshopData workshopData in WorkshopNodes)
      {
        WorkshopItem localworkshopItem = GetWorkshopItem(workshopData, availableWorkshops);

        if(localworkshopItem != null)
        {
          workshopItems.Add(localworkshopItem);
        }
      }

      return workshopItems;
    }

    /// <summary>
    /// Get a Synthesis of Workshop From a Specific WorkshopItem and the global FreeModeSynthesisTracking.
    /// </summary>
    /// <returns></returns>
    private SynthesisOfWorkshop GetSynthesisOfWorkshopFromDataTracking(string title, FreeModeSynthesisTracking freeModeSynthesisTracking, WorkshopItem workshopItem)
    {
      SynthesisOfWorkshop synthesisOfWorkshop = new SynthesisOfWorkshop();

      synthesisOfWorkshop.Title = title;
      synthesisOfWorkshop.PresentationStyle = workshopItem.PresentationStyle;
      synthesisOfWorkshop.TypeOfWorkshop = workshopItem.TypeOfWorkshop;

      foreach(WorkshopSynthesisTracking workshopSynthesisTracking in freeModeSynthesisTracking.WorkshopSynthesisTrackings)
      {
        // Only the first tracking entry of a matching type counts, because of the break below.
        // With no match, the percent fields keep their defaults from the SynthesisOfWorkshop
        // constructor.
        if(workshopSynthesisTracking.TypeOfWorkshop == workshopItem.TypeOfWorkshop)
        {
          // Done over Total gives the share of items done. For example, 6 done of 20 gives 30
          // percent.
          synthesisOfWorkshop.PercentDone = BoTrackingPercent.GetTrackingPercent(
            workshopSynthesisTracking.Items.Done,
            workshopSynthesisTracking.Items.Total,
            InterfaceLanguages[0]        );

          // The share correct is measured against the items done, not the total. For example, 3
          // correct of 6 done gives 50 percent.
          synthesisOfWorkshop.PercentCorrect = BoTrackingPercent.GetTrackingPercent(
            workshopSynthesisTracking.Items.Correct,
            workshopSynthesisTracking.Items.Done,
            InterfaceLanguages[0]);

          break;
        }
      }

      return synthesisOfWorkshop;
    }

    /// <summary>
    /// Get a Synthesis of Workshop From the data tracking.
    /// </summary>
    /// <returns></returns>
    private SynthesisOfFreeMode GetSynthesisFromDataTracking(Collection<WorkshopItem> workshopItems, FreeModeSynthesisTracking freeModeSynthesisTracking)
    {
      // Always true here, so workshops with zero done and groups left empty are left out of the
      // synthesis.
      bool hideEmptyResults = true;
      SynthesisOfFreeMode synthesisOfFreeMode = new SynthesisOfFreeMode();

      synthesisOfFreeMode.ElapsedTime = BoTimeSpanRules.GetTimeSpanViewForSynthesis(
        freeModeSynthesisTracking.ElapsedTime, InterfaceLanguages);

      SynthesisOfWorkshopGroup synthesisOfWorkshopGroup;
      SynthesisOfWorkshop synthesisOfWorkshop;
      SynthesisOfWorkshop subSynthesisOfWorkshop;
      foreach(WorkshopItem workshopItem in workshopItems)
      {
        synthesisOfWorkshopGroup = new SynthesisOfWorkshopGroup();

        synthesisOfWorkshopGroup.Title = workshopItem.Title;
        synthesisOfWorkshopGroup.PresentationStyle = workshopItem.PresentationStyle;

        if(workshopItem.TypeOfWorkshop == WorkshopType.WkAmz)
        {
          foreach(WorkshopItem subWorkshopItem in workshopItem.WorkshopItems)
          {
            subSynthesisOfWorkshop = GetSynthesisOfWorkshopFromDataTracking(subWorkshopItem.Title, freeModeSynthesisTracking, subWorkshopItem);
            // PercentDone must be non-null at this point, or reading Value throws.
            if(!hideEmptyResults || subSynthesisOfWorkshop.PercentDone.Value != 0)
            {
              synthesisOfWorkshopGroup.SynthesisOfWorkshops.Add(subSynthesisOfWorkshop);
            }
          }
        }
        else
        {
          // A standalone workshop gets an empty title because its group already carries
          // workshopItem.Title, which avoids showing the name twice.
          synthesisOfWorkshop = GetSynthesisOfWorkshopFromDataTracking(string.Empty, freeModeSynthesisTracking, workshopItem);
          if(!hideEmptyResults || synthesisOfWorkshop.PercentDone.Value != 0)
          {
            synthesisOfWorkshopGroup.SynthesisOfWorkshops.Add(synthesisOfWorkshop);
          }
        }

        // For example, a thematic workshop with 0 percent done leaves its group empty, so the
        // whole group is omitted.
        if(!hideEmptyResults || synthesisOfWorkshopGroup.SynthesisOfWorkshops.Count != 0)
        {
        synthesisOfFreeMode.SynthesisOfWorkshopGroups.Add(synthesisOfWorkshopGroup);
      }
      }

      return synthesisOfFreeMode;
    }

    /// <summary>
    /// Check the global existence of the Free Mode for a specified disclipline for a level range.
    /// </summary>
    /// <param name="disciplineId">The discipline id.</param>
    /// <param name="level">The level Id. for which we want to check content existence.</param>
    public bool IsExist(SelvivikId disciplineId, SelvivikId level)
    {
      Collection<string> connectionErrors = new Collection<string>();
      // Errors from loading the product are collected in connectionErrors and not checked here.
      // The decision rests only on FreeModeIsAvailable.
      ProductSettingsData productSettings = DaProductFactory.CreateFactory().LoadDefaultProduct(connectionErrors);
      // The product-wide switch is checked before any content query, so a disabled free mode never
      // reaches the content check.
      if(!productSettings.FreeModeIsAvailable)
      {
        return false;
      }

      LevelRange levelRange = new LevelRange(level);
      return DaGeneralFactory.CreateFactory().CheckContentAvaibility(levelRange, disciplineId);
    }

    /// <summary>
    /// Check if the specified user, for the specified discipline has a tracked FreeModeSynthesis.
    /// </summary>
    /// <param name="userId">The user Id.</param>
    /// <param name="disciplineId">The discipline id.</param>
    public bool HasTracking(SelvivikId userId, SelvivikId disciplineId)
    {
      // Tracking is inferred from at least one worked level, so a user with an empty level list
      // counts as untracked.
      return GetWorkedLevels(userId, disciplineId).Count > 0;
    }

    /// <summary>
    /// Get the WorkshopItemBos that are in both configuration and database available workshops.
    /// </summary>
    /// <param name="disciplineId">The discipline id.</param>
    /// <param name="level">The level for which all the workshops will be retrieved.</param>
    /// <returns></returns>
    public Collection<WorkshopItem> GetWorkshops(SelvivikId disciplineId, SelvivikId level)
    {
      LevelRange levelRange = new LevelRange(level);
      // Only workshop types that have content in this level range survive the configuration tree
      // filter.
      Collection<WorkshopType> availableWorkshops = DaGeneralFactory.CreateFactory().GetAvailableWorkshopItemsTypes(levelRange, disciplineId);
      return GetWorkshopItemsMatchingAvailableWorkshops(availableWorkshops);
    }

    /// <summary>
    /// Get the levels worked by a user for a discipline.
    /// </summary>
    /// <param name="userId">The User Id.</param>
    /// <param name="disciplineId">The discipline id.</param>
    /// <returns></returns>
    public Collection<Level> GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId)
    {
      Collection<LevelData> levels = DaFreeSynthesisFactory.CreateFactory().GetWorkedLevels(userId, disciplineId, InterfaceLanguages);
      return BoLevel.GetLevelsFromLevelData(levels, InterfaceLanguages);
    }

    /// <summary>
    /// Get the synthesis for a specifed level.
    /// </summary>
    /// <param name="userId">User id.</param>
    /// <param name="disciplineId">Discipline id.</param>
    /// <param name="levelId">Level id.</param>
    /// <returns></returns>
    public SynthesisOfFreeMode GetSynthesisForLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId)
    {
      // Get the tree of nodes from two sources of informations
      // 1) From the configuration file
      // 2) From the Database tell which WorkshopItem are available
      // Group scores come from the informations stored in database
      LevelRange levelRange = new LevelRange(levelId);
      // The set of available workshops is filtered by the level range, while tracking is read for
      // the exact levelId.
      Collection<WorkshopType> availableWorkshops = DaGeneralFactory.CreateFactory().GetAvailableWorkshopItemsTypes(levelRange, disciplineId);
      Collection<WorkshopItem> workshopItems = GetWorkshopItemsMatchingAvailableWorkshops(availableWorkshops);

      FreeModeSynthesisTracking freeModeSynthesisTracking = DaFreeSynthesisFactory.CreateFactory().GetSynthesisForLevel(userId, disciplineId, levelId);

      return GetSynthesisFromDataTracking(workshopItems, freeModeSynthesisTracking);
    }

    /// <summary>
    /// Get the synthesis for all levels.
    /// </summary>
    /// <param name="userId">User id.</param>
    /// <param name="disciplineId">Discipline id.</param>
    /// <returns></returns>
    public SynthesisOfFreeMode GetSynthesis(SelvivikId userId, SelvivikId disciplineId)
    {
      // This overload takes no level range, so workshops available at any level are kept to match
      // the tracking across all levels.
      Collection<WorkshopType> availableWorkshops = DaGeneralFactory.CreateFactory().GetAvailableWorkshopItemsTypes(disciplineId);
      Collection<WorkshopItem> workshopItems = GetWorkshopItemsMatchingAvailableWorkshops(availableWorkshops);

      FreeModeSynthesisTracking freeModeSynthesisTracking = DaFreeSynthesisFactory.CreateFactory().GetSynthesis(userId, disciplineId);

      return GetSynthesisFromDataTracking(workshopItems, freeModeSynthesisTracking);
    }
  }
}
