/*
 * Holds the configuration key naming the default interface language.
 */
namespace Selvivik.TellMeMore.Web.Common
{
	public struct AppSettingsKey
	{
        public const string DefaultInterfaceLanguage = "DefaultInterfaceLanguage";
	}
}
