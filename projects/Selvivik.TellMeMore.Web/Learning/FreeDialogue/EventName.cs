/*
 * Names of the recognition-changed event and the context, first-dialogue and script requests used
 * by the free dialogue module.
 */
namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
	public struct EventName 
	{
		public const string RecoChangedEventName="RecoChangedEvent";
		public const string GetContextEventName="getContext";
		public const string GetFirstDialgueEventName="getFirstDialogue";
		public const string GetScriptEventName="getScript";
	}
}
