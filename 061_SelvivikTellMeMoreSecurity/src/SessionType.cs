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
		SelectedDiscipline,
		DisciplineId,
		Discipline,
		CURRENT_DISCIPLINE_ID,
		CurrentDiscipline,
		CurrentDisciplineType,
		CurrentDisciplineSession,
		CurrentDisciplineData,
		InitialDisciplineId,
		TmmDisciplineId,
		FreeModeDisciplineId,
		ListeningWorkshopDisciplineId,
		UserDisciplineSelect,
		LearningLanguage,
		Learning,
		Library,
		Export,
		ActiveSession,
		ProductId,
		ProductVersionId,
		ProductClient,
		ReservedActorType,
		ReservedPageNeedActivationByLevel,
		TempLicenceNumber,
		INTERNATIONAL_LICENSE_NUMBER,
		RetrievalActivationKeyLicenseNumber,
		ActivationKeyCatchProcessStarted,
		LevelActivation,
		Theme,
		Culture,
		EntryCulture,
		ActorVisualTheme,
		ActorInterfaceLanguage,
		Profile,
		Pupil,
		UserId,
		// the learning language chosen on the LanguageChoice page is the one the learning pages read
		CURRENT_LEARNING_LANGUAGE = LearningCulture
	}
}
