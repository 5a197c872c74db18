/*
 * The video width and height match the 354 by 316 size in SetupVideoPlayer.
 */
namespace Selvivik.TellMeMore.Web.Learning.Writing
{
	public struct WritingModuleConst 
	{
		public const string WordCountEventName = "getWordCount";
		public const int VideoWidth = 354;
		public const int VideoHeight = 316;
	}
}
