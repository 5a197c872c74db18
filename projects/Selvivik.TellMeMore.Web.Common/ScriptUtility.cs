/*
 * Registers the embedded client scripts for the media and speech components through
 * ScriptManager.RegisterClientScriptResource, which also covers partial-page updates. Each call
 * names a type, whose assembly holds the resource, and the resource's full name. The caller passes
 * the control that needs the script, and each method registers its script or scripts the same way.
 */
using System.Web.UI;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.Web.Common
{
    public static class ScriptUtility
    {
        public static void RegisterSoundPlayerScriptResource(System.Web.UI.Control control)
        {
            // The string must match the embedded resource name in the assembly holding
            // SoundPlayerCtrl, or the script cannot be found.
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(SoundPlayerCtrl),
                "Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl.js");
        }

        public static void RegisterVideoPlayerScriptResource(System.Web.UI.Control control)
        {
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(VideoPlayerCtrl),
                "Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl.js");
        }

        public static void RegisterSoundCurvesScriptResource(System.Web.UI.Control control)
        {
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(SoundCurvesCtrl),
                "Selvivik.TellMeMore.Controls.WebComponents.SoundCurvesCtrl.js");
        }

        public static void RegisterRecoActiveXScriptResource(System.Web.UI.Control control)
        {
            // active X used in webform, speechSDK used in ajax : always register both
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(RecoActiveXCtrl),
                "Selvivik.TellMeMore.Controls.WebComponents.RecoDllCtrl.js");

            // Keyed by the same RecoActiveXCtrl type as the script above, so both scripts come
            // from that type's assembly.
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(RecoActiveXCtrl),
                "Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl.js");

            // The server-side recognition script is keyed by RecoServerCtrl, so this method
            // registers three scripts in all.
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(RecoServerCtrl),
                "Selvivik.TellMeMore.Controls.WebComponents.RecoServerCtrl.js");
        }

        public static void RegisterRecoBeepScriptResource(System.Web.UI.Control control)
        {
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(RecoBeepCtrl),
                "Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl.js");
        }

        public static void RegisterIpaScriptResource(System.Web.UI.Control control)
        {
            // Keyed by the SpeechRecognition type, so the IPA script must be embedded in the
            // assembly that holds that type and not in the one holding the player controls.
            ScriptManager.RegisterClientScriptResource(
                control,
                typeof(Ajax.SpeechRecognition.SpeechRecognition),
                "Selvivik.TellMeMore.Ajax.Tools.IPA.IpaCtrl.js");
        }
    }
}
