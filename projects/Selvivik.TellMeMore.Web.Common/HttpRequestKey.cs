/*
 * Keys read from posted form data: the ASP.NET postback fields, a history-navigation field, a
 * language-switch name prefix and a comma argument separator.
 */
namespace Selvivik.TellMeMore.Web.Common
{
	public struct HttpRequestKey
	{
        public const char ArgumentSeparator = ',';

        public const string ViewState = "__VIEWSTATE";
        public const string EventTarget = "__EVENTTARGET";
        public const string EventArgument = "__EVENTARGUMENT";
        public const string HistoryNavigation = "__HISTORYNAVIGATION";
        public const string LanguageSwitchPrefix = "LANGUAGE_SWITCHER_";
	}
}
