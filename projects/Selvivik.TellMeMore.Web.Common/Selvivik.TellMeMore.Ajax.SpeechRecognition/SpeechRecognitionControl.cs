namespace Selvivik.TellMeMore.Ajax.SpeechRecognition
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using System.Web.UI.WebControls.WebParts;

    using Selvivik.TellMeMore.Ajax;
    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.Controls;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.Security;

    /// <summary>
    /// Enum for indicating the recognition servers have been navigated through
    /// </summary>
    [Flags]
    public enum RecoModes
    {
        /// <summary>
        /// Not yet set
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// Local Dll reco
        /// </summary>
        Dll = 1,

        /// <summary>
        /// Local ActiveX reco
        /// </summary>
        ActiveX = 2,

        /// <summary>
        /// Remote speech recognition
        /// </summary>
        Server = 4
    }

    /// <summary>
    /// Event type for the SpeechRecognition Control
    /// </summary>
    public enum RecoEventType
    {
        /// <summary>
        /// Sent when recognition yields no errors.
        /// </summary>
        OnResult = 0,

        /// <summary>
        /// Sent when recognition encounters a problem.
        /// </summary>
        OnError = 1
    }

    /// <summary>
    /// Enum defining localized string versions of basic control values.
    /// </summary>
    public enum RecoLocalizedString
    {
        /// <summary>
        /// The localizable string for inactive.
        /// </summary>
        InactiveState,

        /// <summary>
        /// The localizable string for ready.
        /// </summary>
        /// <remarks>Symbol is null, graphics is used instead.</remarks>
        ReadyState,

        /// <summary>
        /// The localizable string for recording.
        /// </summary>
        RecordingState,

        /// <summary>
        /// The localizable string for evaluating.
        /// </summary>
        EvaluatingState,

        /// <summary>
        /// The localizable string for tries count.
        /// </summary>
        Tries,

        /// <summary>
        /// The localizable string for nothing recognized message title.
        /// </summary>
        NothingRecognizedMessageTitle,

        /// <summary>
        /// The localizable string for nothing recognized message description for manual mode.
        /// </summary>
        NothingRecognizedMessageDescriptionManual,

        /// <summary>
        /// The localizable string for nothing recognized message description for automatic mode.
        /// </summary>
        NothingRecognizedMessageDescriptionAutomatic,

        /// <summary>
        /// The localizable string for close message.
        /// </summary>
        CloseMessage,

        /// <summary>
        /// The localizable string for tolerance tooltip.
        /// </summary>
        Tolerance,

        /// <summary>
        /// The localizable string for tolerance easy.
        /// </summary>
        ToleranceEasy,

        /// <summary>
        /// The localizable string for tolerance standard.
        /// </summary>
        ToleranceStandard,

        /// <summary>
        /// The localizable string for tolerance hard.
        /// </summary>
        ToleranceHard,

        /// <summary>
        /// The localizable string for tolerance very hard.
        /// </summary>
        ToleranceVeryHard,

        /// <summary>
        /// The localizable string for functioning mode.
        /// </summary>
        FunctioningMode,

        /// <summary>
        /// The localizable string for manual mode.
        /// </summary>
        ManualMode,

        /// <summary>
        /// The localizable string for automatic mode.
        /// </summary>
        AutomaticMode,

        /// <summary>
        /// The localizable string for help.
        /// </summary>
        Help,
    }

    /// <summary>
    /// Delegate for Speech Recognition Event Handling
    /// </summary>
    /// <param name="sender">Sender of the object</param>
    /// <param name="e">SpeechRecognitionEventArgs argument</param>
    public delegate void SpeechRecognitionEventHandler(object sender, SpeechRecognitionEventArgs e);
}
