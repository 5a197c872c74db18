namespace Selvivik.TellMeMore.Web
{
    public partial class LicenceKeyForNewLevels
    {
        protected global::System.Web.UI.UpdatePanel upContainer;

        protected global::Selvivik.TellMeMore.Web.SystemManagement.LicenceKeyForNewLevelsUserControl LicenceKeyForNewLevelsUserControl1;
    }
}
