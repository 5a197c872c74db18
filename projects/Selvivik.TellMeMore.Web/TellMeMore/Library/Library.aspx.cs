using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using System;

namespace Selvivik.TellMeMore.Web.TellMeMore.Library
{
	public class Library : BasePage
	{
		public const string GrammarExplanationLibraryTypeName = "grammar";
		public const string ConjugationLibraryTypeName = "conjugation";
		public const string GlossaryLibraryTypeName = "glossary";
		public const string CivilizationLibraryTypeName = "civilization";
		public const string AtlasLibraryTypeName = "atlas";

		public const string LibraryTypeUrlKey = "library";


		protected global::System.Web.UI.WebControls.Panel upContainer;
		protected global::Selvivik.TellMeMore.Web.Learning.TrainingPageControl ActivityContainer;
		protected global::System.Web.UI.WebControls.PlaceHolder phActiviX;

		protected void Page_Load(object sender, EventArgs e)
		{
			//Hide language switch bar
			((DefaultMasterPage)this.Page.Master).HideLanguageSwitchBar();

			// With no "library" key, or an empty one, the page shows the bar-less shell and starts
			// no activity (its container loads nothing, not the learning path TrainingPageControl loads by default).
			string libraryType = this.Request.QueryString[Library.LibraryTypeUrlKey];
			if (string.IsNullOrEmpty(libraryType))
			{
				ActivityContainer.ControlLoadedBeforeOnLoad = true;
				return;
			}

			// The query value is matched exactly, letter case included, against the five names
			// declared above.
			// BpLibraryMode (through ActivityCatalogue) gives the context with the library activity of the pupil's
			// discipline; a bare context has no activity id, and tracking refuses it.
			SelvivikId userId = new SelvivikId(UserContext.UserId);
			SelvivikId disciplineId = new SelvivikId(UserSession.GetSession(SessionType.Discipline));
			NavigationContextLibrary navigationContext;
			switch (libraryType)
			{
				case Library.GrammarExplanationLibraryTypeName:
					navigationContext = ActivityCatalogue.StartGrammarExplanations(userId, disciplineId);
					break;

				case Library.ConjugationLibraryTypeName:
					navigationContext = ActivityCatalogue.StartConjugatedVerbs(userId, disciplineId);
					break;

				case Library.GlossaryLibraryTypeName:
					navigationContext = ActivityCatalogue.StartGlossary(userId, disciplineId);
					break;

				case Library.CivilizationLibraryTypeName:
					navigationContext = ActivityCatalogue.StartCulturalCards(userId, disciplineId);
					break;

				case Library.AtlasLibraryTypeName:
					navigationContext = ActivityCatalogue.StartMaps(userId, disciplineId);
					break;

				// An unknown library name returns without starting any activity.
				default:
					return;
			}

			// Start the activity
			ActivityContainer.StartActivity(StartActivityParameterFactory.CreateParameter(navigationContext));

			// We deactivate the double call to the method PerformActivityInitialization()
			ActivityContainer.ControlLoadedBeforeOnLoad  = true;
		}
	}
}
