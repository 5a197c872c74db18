/*
 * Three ways a test result can appear: disabled, test to pass, or score.
 */
namespace Selvivik.TellMeMore.Web.Objects.UserControls.Tests
{
	public enum TestResultStatus 
	{
		Disabled,
		TestToPass,
		ShowScore
	}
}
