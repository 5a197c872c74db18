/*
 * String keys for the reply, loop-limit, done and sub-activity counts and for previous info. Each
 * key is different, so no two entries collide.
 */
namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
	public struct StateConst 
	{
		public const string ReplyCount = "replyCount";
		public const string LimitLoopCount = "limitCount";
		public const string PreviousInfo = "previousInfo";
		public const string DoneCount = "doneCount";
		public const string SubActivityCount = "subCount";
	}
}
