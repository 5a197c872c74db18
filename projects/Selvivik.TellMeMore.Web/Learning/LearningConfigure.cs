/*
 * Holds one layout limit: at most seven keys in a keyboard row.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
	public struct LearningConfigure
	{
		public const int MaxRowKeysCount = 7;
	}
}
