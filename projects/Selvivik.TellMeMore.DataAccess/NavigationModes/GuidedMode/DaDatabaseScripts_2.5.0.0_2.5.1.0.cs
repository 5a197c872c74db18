namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode {
}
