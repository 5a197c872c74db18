/*
 * Two provider names, local and distant, kept as string constants.
 */
namespace Selvivik.TellMeMore.Cache.Provider
{
	public static class Constants
	{
		public const string LocalProviderName = "local";
		public const string DistantProviderName = "distant";
	}
}
