/*
 * Looks up the localized beginner and expert tolerance mode labels in the resources each time an
 * instance is created.
 */
using System.Web;
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public class WrittenExpressionToleranceText
    {
        public readonly string BeginnerMode = LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_BEGINNER_MODE");

        public readonly string ExpertMode = LocalizationUtility.GetResourceString("STR_OPTION_FILL_RULES_EXPERT_MODE");
    }
}
