/*
 * Query-string key under which the activation key is passed.
 */
namespace Selvivik.TellMeMore.Web.SystemManagement.TMMEntry
{
	public struct UrlParameterKey
	{
		public const string ActivationKey = "actkey";
	}
}
