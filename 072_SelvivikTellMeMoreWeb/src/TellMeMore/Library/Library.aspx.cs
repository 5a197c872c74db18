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
			// no activity.
			string libraryType = this.Request.QueryString[Library.LibraryTypeUrlKey];
			if (string.IsNullOrEmpty(libraryType))
			{
				return;
			}

			// The query value is matched exactly, letter case included, against the five names
			// declared above.
			NavigationContextLibrary navigationContext = new NavigationContextLibrary() as NavigationContextLibrary;
			switch (libraryType)
			{
				case Library.GrammarExplanationLibraryTypeName:
					navigationContext.ActivityType = Selvivik.TellMeMore.Types.ActivityType.GrammarExplanationLibrary;
					break;

				case Library.ConjugationLibraryTypeName:
					navigationContext.ActivityType = Selvivik.TellMeMore.Types.ActivityType.ConjugationLibrary;
					break;

				case Library.GlossaryLibraryTypeName:
					navigationContext.ActivityType = Selvivik.TellMeMore.Types.ActivityType.LibraryGlossary;
					break;

				case Library.CivilizationLibraryTypeName:
					navigationContext.ActivityType = Selvivik.TellMeMore.Types.ActivityType.CivilizationLibrary;
					break;

				case Library.AtlasLibraryTypeName:
					navigationContext.ActivityType = Selvivik.TellMeMore.Types.ActivityType.AtlasLibrary;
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
