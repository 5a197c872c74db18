/*
 * Gathers the app-relative page paths used for registration, language choice, login, account
 * creation, activation-key handling and learning entry. A leading ~ is resolved against the
 * application root by ASP.NET. Paths without a subfolder point to pages at the site root.
 */
namespace Selvivik.TellMeMore.Web.SystemManagement.TMMEntry
{
	public struct Pages
	{
		public const string PageOnLineRegister = @"~/TellMeMore/SystemManagement/TMMEntry/OnlineRegistration.aspx";
		public const string PageLanguageChoice = @"~/TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx";
		public const string PageWelcomeNoActivation = @"~/WelcomeNoActivation.aspx";
		public const string PageLogin = @"~/Login.aspx";
		public const string PageCreateAccount = @"~/AccountCreation.aspx";
		public const string PageActivationKeyDisplaying = @"~/ActivationKeyDisplaying.aspx";
		public const string PageInputOfTheActivationKey = @"~/InputOfTheActivationKey.aspx";
		public const string PageLicenceKeyForNewLevels = @"~/TellMeMore/SystemManagement/TMMEntry/LicenceKeyForNewLevels.aspx";
		public const string PageRetrievalOfActivationKey = @"~/RetrievalOfActivationKey.aspx";		
		public const string PageWelcomeNeedActivation = @"~/WelcomeNeedActivation.aspx";		
		public const string PagePersonalHomePage = @"~/TellMeMore/Learning/Default.aspx";
		/// <summary>
		/// Same value as LearningPagePath.TrainingPage. If one of them changes, the other has to
		/// change too.
		/// </summary>
		public const string PageTrainingPage = @"~/TellMeMore/Learning/TrainingPage.aspx";		
	}
}
