namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Collections.ObjectModel;
    using System.Web;
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
    using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
    using Selvivik.TellMeMore.BusinessData.Export;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Types;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;
    using BpUsers = Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles.BpUsers;
    using BpOptions = Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts.BpPupils;
    using BpSolution = Selvivik.TellMeMore.BusinessProcesses.Administration.Solution.BpSolution;
    using UsersService = Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles.BpUsers;

    /// <summary>
    /// User options processor.
    /// </summary>
    public class UserOptionsProcessor : BasePageCallbackProcessor
    {
        /// <summary>
        /// Arguments
        /// </summary>
        private const string JsonType = "type";

        /// <summary>
        /// Argument.
        /// </summary>
        private const string JsonControlId = "id";

        /// <summary>
        /// Argument spliter.
        /// </summary>
        private const string JsonSeperator = "^";

        /// <summary>
        /// Argument.
        /// </summary>
        private const string JsonValue = "value";

        /// <summary>
        /// Occurs when [process callback].
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void OnProcessCallback(BasePageCallbackEnvironmentArgs environment, string eventName, string[] eventArguments)
        {
            this.UpdateOptions(eventArguments);
        }

        /// <summary>
        /// Updates the options.
        /// </summary>
        /// <param name="eventArguments">The event arguments.</param>
        private void UpdateOptions(string[] eventArguments)
        {
            // The stored options are loaded first so that only the field for the given type
            // changes before everything is saved back.
            PupilTellMeMoreOptions options = BpOptions.Instance.GetPupilTellMeMoreOptions(
                                                    new SelvivikId(UserContext.UserId));

            // The first argument must be an OptionsType name; an unknown name makes Enum.Parse
            // throw. The numeric type is echoed back to the client under "type".
            OptionsType type = (OptionsType)Enum.Parse(typeof(OptionsType), eventArguments[0]);

            JsonInstanceDictionary dic = new JsonInstanceDictionary();
            dic.Add(JsonType, (int)type);

            int value;

            switch (type)
            {
                case OptionsType.SpeechReco:
                    // A speech value that is not an integer is skipped silently, but the unchanged
                    // options are still saved and returned without a "value" entry.
                    if (int.TryParse(eventArguments[1], out value))
                    {
                        // The integer is cast to RecoThreshold without a range check, so a number
                        // outside the enum maps to empty text in GetRecoThresholdText.
                        options.SpeechRecognitionThreshold = (RecoThreshold)value;
                        dic.Add(JsonValue, this.GetRecoThresholdText(options.SpeechRecognitionThreshold));
                    }

                    break;
                case OptionsType.Rules:
                    // Unlike the speech case, a bad number here throws instead of being skipped.
                    options.WrittenExpressionTolerance = int.Parse(eventArguments[1], System.Globalization.CultureInfo.CurrentCulture);
                    dic.Add(JsonValue, this.GetWrittenExpressionToleranceText(options.WrittenExpressionTolerance));
                    break;
                case OptionsType.Chronometer:
                    // The chronometer case needs three arguments, a flag and then a duration; it
                    // returns no "value" text.
                    options.UseChronometer = bool.Parse(eventArguments[1]);
                    options.ChronometerDuration = int.Parse(eventArguments[2], System.Globalization.CultureInfo.CurrentCulture);
                    break;
                // The interface language case returns before saving, so the options and the
                // response result stay untouched.
                case OptionsType.InterfaceLanguage:
                    return;
                case OptionsType.UserName:
                    // A user name change is saved through the user service, not the options store,
                    // and returns before the options are written back.
                    UsersService.Instance.UpdateUserName(new SelvivikId(UserContext.UserId), eventArguments[1]);
                    dic.Add(JsonValue, eventArguments[1]);
                    base.Response.Result = dic;
                    return;
                case OptionsType.PersonalInfo:
                    // Personal info only marks the online registration as done; the pupil options
                    // are not saved.
                    this.SetUserRegisterDone();
                    return;
                case OptionsType.TunnelMode:
                    options.DiscoveryMode = bool.Parse(eventArguments[1]);
                    break;
            }
            BpOptions.Instance.UpdatePupilTellMeMoreOptions(new SelvivikId(UserContext.UserId), options);
            base.Response.Result = dic;
        }


        /// <summary>
        /// Gets the reco threshold text.
        /// </summary>
        /// <param name="threshold">The threshold.</param>
        /// <returns>Speech recognition level text.</returns>
        private string GetRecoThresholdText(Selvivik.TellMeMore.Types.RecoThreshold threshold)
        {
            string levelText = string.Empty;
            SpeechRecoLevelText recoLevelText = new SpeechRecoLevelText();

            switch (threshold)
            {
                case RecoThreshold.Hard:
                    levelText = recoLevelText.Hard;
                    break;
                case RecoThreshold.Normal:
                    levelText = recoLevelText.Normal;
                    break;
                case RecoThreshold.Easy:
                    levelText = recoLevelText.Easy;
                    break;
                case RecoThreshold.VeryHard:
                    levelText = recoLevelText.VeryHard;
                    break;
            }

            return levelText;
        }

        /// <summary>
        /// Gets the written expression tolerance text.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>Written expression level.</returns>
        private string GetWrittenExpressionToleranceText(int mode)
        {
            string levelText = string.Empty;
            WrittenExpressionToleranceText toleranceLevelText = new WrittenExpressionToleranceText();

            // Only 1, beginner, and 0, expert, have texts; any other tolerance gives an empty
            // string.
            switch ((WrittenExpressionToleranceMode)mode)
            {
                case WrittenExpressionToleranceMode.Beginner:
                    levelText = toleranceLevelText.BeginnerMode;
                    break;
                case WrittenExpressionToleranceMode.Expert:
                    levelText = toleranceLevelText.ExpertMode;
                    break;
            }

            return levelText;
        }

        /// <summary>
        /// Sets the user register done.
        /// </summary>
        private void SetUserRegisterDone()
        {
            try
            {
                UsersService.Instance.SetOnlineRegistrationStatus(new SelvivikId(UserContext.UserId), RegistrationStatus.Registered);
            }
            catch (BusinessException exception)
            {
                // The handler can be null if the current request is not a Page. The error is shown
                // and then rethrown as a PresentationException that wraps the business error.
                System.Web.UI.Page page = HttpContext.Current.Handler as System.Web.UI.Page;
                string error = "Fail to set user state";
                MessageUtility.Error(page, error);
                throw new PresentationException(error, exception);
            }
        }

        /// <summary>
        /// Creats the pupil tell me more options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>Returns the tell me more options.</returns>
        private PupilTellMeMoreOptions CreatPupilTellMeMoreOptions(PupilTellMeMoreOptions_ options)
        {
            // Maps the serializable options type to the business type. DiscoveryMode is not
            // copied, and the threshold integer is cast to RecoThreshold without a range check.
            return new PupilTellMeMoreOptions
            {
                SpeechRecognitionThreshold = (RecoThreshold)options.SpeechRecognitionThreshold,
                WrittenExpressionTolerance = options.WrittenExpressionTolerance,
                ChronometerDuration = options.ChronometerDuration,
                UseChronometer = options.UseChronometer,
                PlayBackgroundSounds = options.PlayBackgroundSounds
            };
        }

        /// <summary>
        /// Gets the interface language.
        /// </summary>
        /// <returns>
        /// Returns the interface language. 
        /// </returns>
        private Collection<InterfaceLanguage> GetInterfaceLanguage()
        {
            Collection<InterfaceLanguage> result = null;

            try
            {
                result = BpSolution.Instance.GetAvailableInterfaceLanguages();
            }
            catch (FeatureAccessDeniedException featureAccessDeniedException)
            {
                string error = LocalizationUtility.GetResourceString("TMP_MSG_NO_ACCESS_GET_INTERFACE_LANGUAGE");
                throw new PresentationException(error, featureAccessDeniedException);
            }
            catch (DataSourceAccessException dataSourceAccessException)
            {
                string error = LocalizationUtility.GetResourceString("TMP_MSG_ERROR_GET_INTERFACE_LANGUAGE");
                throw new PresentationException(error, dataSourceAccessException);
            }
            catch (BusinessException businessException)
            {
                string error = LocalizationUtility.GetResourceString("TMP_MSG_ERROR_GET_INTERFACE_LANGUAGE");
                throw new PresentationException(error, businessException);
            }

            // An empty or missing language list is treated as an error, so callers never get an
            // empty collection back.
            if (result == null || result.Count <= 0)
            {
                string error = LocalizationUtility.GetResourceString("TMP_MSG_NO_AVAILABLE_INTERFACE_LANGUAGE");
                throw new PresentationException(error);
            }

            return result;
        }
    }

    /// <summary>
    /// Pupil tell me more options
    /// </summary>
    [Serializable]
    public class PupilTellMeMoreOptions_
    {
        /// <summary>
        /// Gets or sets the chronometer duration.
        /// </summary>
        /// <value>The chronometer duration.</value>
        public int ChronometerDuration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [play background sounds].
        /// </summary>
        /// <value><c>true</c> if [play background sounds]; otherwise, <c>false</c>.</value>
        public bool PlayBackgroundSounds { get; set; }

        /// <summary>
        /// Gets or sets the speech recognition threshold.
        /// </summary>
        /// <value>The speech recognition threshold.</value>
        public int SpeechRecognitionThreshold { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use chronometer].
        /// </summary>
        /// <value><c>true</c> if [use chronometer]; otherwise, <c>false</c>.</value>
        public bool UseChronometer { get; set; }

        /// <summary>
        /// Gets or sets the written expression tolerance.
        /// </summary>
        /// <value>The written expression tolerance.</value>
        public int WrittenExpressionTolerance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the discovery mode is activated or not.
        /// </summary>
        /// <value><c>true</c> if activated; otherwise, <c>false</c>.</value>
        public bool DiscoveryMode { get; set; }
    }
}
