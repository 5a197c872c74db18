/*
 * Looks up the four speech recognition difficulty labels in the localization resources each time
 * an instance is created.
 */
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public class SpeechRecoLevelText
    {
        public readonly string Easy = LocalizationUtility.GetResourceString("STR_RECO_DIFFICULTY_LEVEL_easy");
        public readonly string Normal = LocalizationUtility.GetResourceString("STR_RECO_DIFFICULTY_LEVEL_normal");
        public readonly string Hard = LocalizationUtility.GetResourceString("STR_RECO_DIFFICULTY_LEVEL_hard");
        public readonly string VeryHard = LocalizationUtility.GetResourceString("STR_RECO_DIFFICULTY_LEVEL_veryhard");
    }
}
