/*
 * Culture accessors plus the URLs of the Flash components used by the pages. Each
 * ComponentFilePath getter concatenates Paths.FlashComponents(false) with a fixed .swf file name
 * on every access, adding no separator.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public static class ApplicationCulture
    {
        public static System.Globalization.CultureInfo DefaultCulture
        {
            // Invariant culture, for formatting and parsing that must not depend on the user's
            // settings.
            get { return System.Globalization.CultureInfo.InvariantCulture; }
        }

        public static System.Globalization.CultureInfo CurrentCulture
        {
            // The current thread's formatting culture. SetInterfaceLanguage in CommonUtility
            // changes only the UI culture, so this value is not affected by it.
            get { return System.Threading.Thread.CurrentThread.CurrentCulture; }
        }
    }

    /// <summary>
    /// Declared as a struct but has only static members, so instances carry no data and all access
    /// goes through the type name.
    /// </summary>
    public struct ComponentFilePath
    {
        public static string Beep
        {
            get { return Paths.FlashComponents(false) + "beep.swf"; }
        }

        public static string IPA
        {
            get { return Paths.FlashComponents(false) + "IPA.swf"; }
        }

        public static string RecoServer
        {
            get { return Paths.FlashComponents(false) + "reco_server.swf"; }
        }

        public static string SoundCurves
        {
            get { return Paths.FlashComponents(false) + "SoundCurves.swf"; }
        }

        public static string SoundPlayer
        {
            get { return Paths.FlashComponents(false) + "SoundPlayer.swf"; }
        }

        public static string VideoPlayer
        {
            get { return Paths.FlashComponents(false) + "VideoPlayer.swf"; }
        }

        public static string VideoPlayerPhoneme
        {
            get { return Paths.FlashComponents(false) + "VideoPlayerPhoneme.swf"; }
        }
        
        public static string VideoSupportPlayer
        {
            get { return Paths.FlashComponents(false) + "VideoSupportPlayer.swf"; }
        }
        
        public static string FreeDialogSoundPlayer
        {
            get { return Paths.FlashComponents(false) + "SoundPlayerFreeDialog.swf"; }
        }

        public static string RolePlayingVideoSupportPlayer
        {
            get { return Paths.FlashComponents(false) + "VideoPlayerRPG.swf"; }
        }

        public static string FreeDialogSoundCurves
        {
            get { return Paths.FlashComponents(false) + "SoundCurvesFreeDialog.swf"; }
        }
    }
}
