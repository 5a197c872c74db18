// Stand-in for Selvivik.TellMeMore.Components.SpeechRecognition.SpeechModuleFactory, written from
// its caller in projects/Selvivik.TellMeMore.Browser (TellMeMoreBrowser.LaunchRecognition).
namespace Selvivik.TellMeMore.Components.SpeechRecognition
{
    public static class SpeechModuleFactory
    {
        /// <summary>
        /// One module per recognition language (the page's RecoLanguageId value).
        /// </summary>
        public static SpeechModule CreateSpeechModule(uint languageId)
        {
            return new SpeechModule(languageId);
        }
    }
}
