/*
 * Turns each speech-recognition interface string enum member into a text in the user's interface
 * language. The switch picks a resource identifier for the member. That identifier and the current
 * interface culture then go to the shared strings table. ReadyState is the one exception: it
 * returns an empty string straight away.
 */
namespace Selvivik.TellMeMore.Ajax.SpeechRecognition
{
    using System;
    using System.Text;

    using Selvivik.TellMeMore.Security;
    using Strings = Selvivik.TellMeMore.Internationalization.Strings;

    /// <summary>
    /// Localization utilities for the Speech Recognition Control
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Obtains the localization String in the current language for a localizor enum member.
        /// </summary>
        /// <param name="loc">The localizor Enum member.</param>
        /// <returns>The localized string.</returns>
        public static string GetLocalizedString(RecoLocalizedString loc)
        {
            // The id starts empty, so an enum value that no case matches, such as a cast integer,
            // still reaches the lookup with an empty identifier.
            string id = string.Empty;
            switch (loc)
            {
                case RecoLocalizedString.InactiveState: id = "STR_RECO_INACTIV"; break;
                // This returns before the lookup, so ReadyState never reads the strings table or
                // the user's culture.
                case RecoLocalizedString.ReadyState: return string.Empty;
                case RecoLocalizedString.RecordingState: id = "STR_RECO_ON"; break;
                case RecoLocalizedString.EvaluatingState: id = "STR_RECO_ANALYSIS"; break;
                case RecoLocalizedString.Tries: id = "STR_RECO_ATTEMPT_NUMBER"; break;
                case RecoLocalizedString.NothingRecognizedMessageTitle: id = "STR_RECO_MESSAGE_SPEAK_AGAIN_Title"; break;
                case RecoLocalizedString.NothingRecognizedMessageDescriptionManual: id = "STR_RECO_MESSAGE_SPEAK_AGAIN_MANUAL_MODE_text"; break;
                case RecoLocalizedString.NothingRecognizedMessageDescriptionAutomatic: id = "STR_RECO_MESSAGE_SPEAK_AGAIN_AUTOMATIC_MODE_Text"; break;
                case RecoLocalizedString.CloseMessage: id = "STR_CLOSE"; break;
                case RecoLocalizedString.Tolerance: id = "STR_RECO_DIFFICULTY_LEVEL"; break;
                case RecoLocalizedString.ToleranceEasy: id = "STR_RECO_DIFFICULTY_LEVEL_easy"; break;
                case RecoLocalizedString.ToleranceStandard: id = "STR_RECO_DIFFICULTY_LEVEL_normal"; break;
                case RecoLocalizedString.ToleranceHard: id = "STR_RECO_DIFFICULTY_LEVEL_hard"; break;
                case RecoLocalizedString.ToleranceVeryHard: id = "STR_RECO_DIFFICULTY_LEVEL_veryhard"; break;
                case RecoLocalizedString.FunctioningMode: id = "STR_RECO_MODE_SELECTION"; break;
                case RecoLocalizedString.ManualMode: id = "STR_RECO_MODE_MANUAL"; break;
                case RecoLocalizedString.AutomaticMode: id = "STR_RECO_MODE_AUTO"; break;
                case RecoLocalizedString.Help: id = "STR_RECO_HELP_ACTIVITY_ACCESS"; break;
            }
            // The culture is read from UserContext on every call, so the same enum member can give
            // different text for different users or requests.
            return Strings.Instance.GetString(id, UserContext.InterfaceCulture);
        }
    }
}
