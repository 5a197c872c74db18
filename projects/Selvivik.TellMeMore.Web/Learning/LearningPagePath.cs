/*
 * App-relative path of the training page, the same as Pages.PageTrainingPage.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
	public struct LearningPagePath 
	{
		public const string TrainingPage="~/TellMeMore/Learning/TrainingPage.aspx";
	}
}
