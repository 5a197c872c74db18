/*
 * Identifies site map nodes: learning sections, tests, synthesis, legal and help pages, activation
 * screens, navigation bars and entry points. No member is given a value, so each one's number is
 * its position, from ExpertMode at 0 to News at 95. Because the type is [Serializable] and enums
 * are serialized by their number, inserting or reordering members changes what data that is
 * already serialized reads back as.
 */
using System;

namespace Selvivik.TellMeMore.Web.Common
{
    [Serializable]
    public enum SiteMapNodeKey
    {
        /// <summary>
        /// Implicitly 0, so default(SiteMapNodeKey) is ExpertMode and not Undefined; Home is 1.
        /// </summary>
        ExpertMode,
        Home,
        Learning,
        Library,
        Test,
        Synthesis,
        GuidedMode,
        SequenceCell,
        GuidedActivity,
        FreeMode,
        FreeActivity,
        LevelChoice,
        CourseLanguageChoice,

        /// <summary>
        /// Blank lines do not affect numbering: EuroNews follows CourseLanguageChoice (12) and is
        /// 13.
        /// </summary>
        EuroNews,
        GrammarExplanations,
        Conjugation,
        Glossary,
        Civilization,
        Atlas,

        ProgressTest,
        CertificationTest,

        GlobalSynthesis,
        GuidedModeSynthesis,
        FreeModeSynthesis,

        ExplanationsAndThemes,

        LegalInformation,
        Credits,
        Guaranty,
        LegalMentions,
        LicenseAgreement,

        GlobalNavigationHeader,
        OnlineStore,
        AccessParameters,
        GlobalHelp,
        QuickStartGuide,
        SpeechRecognition,
        AllTime,
        OnlineFaq,
        EditorSite,
        Activation,
        RecuperationKey,
        ActivateProduct,
        ActivateNewLevel,
        ActivationHelp,
        Quit,
        Separator,
        /// <summary>
        /// Undefined is an ordinary member with value 46; an unset field of this type still holds
        /// ExpertMode.
        /// </summary>
        Undefined,
        WorkshopTopic,
        WorkshopBonus,
        CheckForUpdates,
        TMMEntry,
        TMMEntryUI05,
        TMMEntryUI09,
        TMMEntryUI13,
        TMMEntryUI06A,
        TMMEntryUI06B,
        TMMEntryUI06C,
        TMMEntryUI06D,
        TMMEntryUI06G,
        TMMEntryUI06H,
        EndOfLearningCertificate,
        // Keys named by the site's pages and controls (Selvivik.TellMeMore.Web); appended so the values above
        // keep their numbers.
        IdentifiedHomeMaster,
        /// <summary>
        /// Numbering carries on from EndOfLearningCertificate (60) through IdentifiedHomeMaster
        /// (61), so this is 62.
        /// </summary>
        IdentifiedHomeWithoutLevel,
        LearningPath,
        GuidedModeLevel,
        CurrentSequenceNodeKey,
        ChangeLevel,
        NavigationHeader,
        NavigationOptions,
        NavigationHelp,
        NavigationHelpActivation,
        NavigationHelpTutorial,
        NavigationHelpDocument,
        NavigationMemberArea,
        LegalInformationLessonGuide,
        LegalInformationMethodGuide,
        LegalInformationTechnicalGuide,
        LegalInformationUsersGuide,
        ActivationKeyDisplaying,
        SelectLevel,
        NewLevelActivationConfirmation,
        LevelDeclaration,
        LevelDeclarationNeedActivation,
        TestTheIntroduction,
        LicenceKeyForActivateNewLevels,
        LicenceKeyForNewLevelsUserControl,
        // Keys named by the web controls (Selvivik.TellMeMore.WebControls: Breadcrumb, GlobalNavigationBar).
        HOME_STUDY,
        HOME_CONTINUE,
        TOPIC,
        VIDEO_PLAYER_CONTROL,
        LeftMenuRoot,
        Forum,
        Browse,
        Speak,
        /// <summary>
        /// This is a different member from NavigationType.Exercise: the names match, but the values
        /// and types do not (94 here).
        /// </summary>
        Exercise,
        News
    }
}
