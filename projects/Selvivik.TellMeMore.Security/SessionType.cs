using System.Security;
using System.Web.Configuration;
using BoExceptions = Selvivik.TellMeMore.BusinessExceptions;
using BoObjects = Selvivik.TellMeMore.BusinessObjects;
using BoAdministration = Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.Types;
using PublicDomain;
using Selvivik.Log;

namespace Selvivik.TellMeMore.Security
{
	/// <summary>
	/// Session param names inside the HttpContext.Session
	/// </summary>
	public enum SessionType
	{
		/// <summary>
		/// Members take implicit values from their position, starting at zero. Adding or moving one
		/// in the middle shifts every later value, so append new keys at the end wherever the
		/// numeric value is used instead of the name.
		/// </summary>
		UserName,                   // The login of the user	
		EncryptedPassword,
		UserTimeZone,               // The Time Zone of the user
		SslAuthentication,
		RecoDll,                    // the client's mic/DreamWave's DLL version
		InterfaceCulture,			// Culture param passed by querystring, determines the language in which the application will appear
		UserTheme,					// The theme the The User (of the TellMeMore site) would like to use, passed by querystring
		ClientId,					// Optional Client Id property
		ClientName,				//Optional Client Name property
		LearningDiscipline,
		LearningDisciplineRightToLeft,
		CurrentRole,                // Contains the current role of the logged in user
		FilteredElementId,          // Used to determin whether the theme data is fetched with a certain filter
		DefaultHostId,				// The default actor to assign when the user logs out
		MainUserActor,              // The actor that stays the same during switcher
		UserMarket,
		ApplicationCulture,
		LearningCulture,
		TranslationCulture,
		ConnectionSessionId,
		/// <summary>
		/// A new key added after this one leaves all existing values unchanged.
		/// </summary>
		LicenseKey,
		// Keys read and written by the web pages and controls.
		DataLanguageId,
		CURRENT_DISCIPLINE_ID,
		// the library's discipline, which the conjugations read, is the discipline chosen
		Library = CURRENT_DISCIPLINE_ID,
		ProductId,
		ProductVersionId,
		ReservedActorType,
		ReservedPageNeedActivationByLevel,
		TempLicenceNumber,
		INTERNATIONAL_LICENSE_NUMBER,
		RetrievalActivationKeyLicenseNumber,
		ActivationKeyCatchProcessStarted,
		LevelActivation,
		Theme,
		ActorVisualTheme,
		ActorInterfaceLanguage,
		UserId,
		// the learning language chosen on the LanguageChoice page is the one the learning pages read
		CURRENT_LEARNING_LANGUAGE = LearningCulture,
		// the discipline chosen at log-on or on LanguageChoice is the one every learning, workshop, export and synthesis page reads
		SelectedDiscipline = CURRENT_DISCIPLINE_ID, DisciplineId = CURRENT_DISCIPLINE_ID, Discipline = CURRENT_DISCIPLINE_ID,
		CurrentDiscipline = CURRENT_DISCIPLINE_ID, CurrentDisciplineType = CURRENT_DISCIPLINE_ID, CurrentDisciplineSession = CURRENT_DISCIPLINE_ID,
		CurrentDisciplineData = CURRENT_DISCIPLINE_ID, InitialDisciplineId = CURRENT_DISCIPLINE_ID, TmmDisciplineId = CURRENT_DISCIPLINE_ID,
		FreeModeDisciplineId = CURRENT_DISCIPLINE_ID, ListeningWorkshopDisciplineId = CURRENT_DISCIPLINE_ID, UserDisciplineSelect = CURRENT_DISCIPLINE_ID,
		Learning = CURRENT_DISCIPLINE_ID, Export = CURRENT_DISCIPLINE_ID, ActiveSession = CURRENT_DISCIPLINE_ID, ProductClient = CURRENT_DISCIPLINE_ID,
		LearningLanguage = LearningCulture,
		// the language LanguageRedirect.aspx stores is the session culture BasePage applies
		Culture = DataLanguageId,
		// the home pages' welcome title is in the interface culture and names the signed-in user
		EntryCulture = InterfaceCulture, Pupil = InterfaceCulture, Profile = UserName
	}
}
