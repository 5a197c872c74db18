namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary>
	/// Summary description for PlayerJavaScript.
	/// </summary>
	public struct PlayerJavaScript 
	{
		/// <summary>
		/// - 0: file name of samples
		/// - 1: file name of media file
		/// - 2: width of player
		/// - 3: height of player
		/// </summary>
		public const string SetupVideoPlayer = "vp_insert('{0}','{1}', 354, 316);";
	
		/// <summary>
		/// - 0: file name of samples
		/// </summary>
		public const string SetupAudioPlayer = "sp_insert('{0}');";

		/// <summary>
		/// - 0: file name of samples
		/// </summary>
		public const string SetupFreeDialogueAudioPlayer = "sp_insert_free_dialog('{0}');";

		/// <summary>
		/// The same flag text is repeated inside InitialVideoPlayer, so the two must be changed
		/// together.
		/// </summary>
		public const string VideoAutoPlayFlag = "*#_|0";

		/// <summary>
		/// - 0: url of media file
		/// - 1: title of this media file
		/// - 2: whether play automatically,-1 means playing,others means stopping
		/// - 3: whether play automatically,-1 means playing,others means stopping
		/// - 4: scripts to run after finishing first the initial playing,defined by 7th argument
		/// - 5: id of registed player. 
		/// </summary>
		public const string InitialVideoPlayer = "vp_setData('{0}',{1},'{2}',!!({3}&&'*#_|0')); addPageLoadOnce(function(){{var e=$find('{5}'); if(e && (!!({3}&&'*#_|0'))){{e.doWhileVideoIsPlaying(); e.set_initFirstVideo(function(){{ {4} }});  }}   }});";

		/// <summary>
		/// - 0: view filename
		/// - 1: title of this file
		/// </summary>
		public const string InitialAudioPlayer = "sp_play('{0}','{1}');";

		/// <summary>
		/// - 0: view filename
		/// - 1: title of this file
		/// </summary>
		public const string InitialFreeDialogueAudioPlayer = "sp_play_free_dialog('{0}','{1}');";

		/// <summary>
		/// - 0: view filename
		/// - 1: player behaviorid
		/// </summary>
		public const string PlayAudio = "addPageLoadOnce(function(){{ $find('{1}').playAudio('{0}'); }} );";
		
		/// <summary>
		/// - 0: player behaviorid
		/// </summary>
		public const string PlayOrPauseVideo  = "$find('{0}').playOrPauseVideo();"; 

		/// <summary>
		/// - 0:player behaviorid
		/// </summary>
		public const string StopVideo  = "$find('{0}').stopVideo();"; 

		/// <summary>
		/// - 0: next sequence url
		/// </summary>
		public const string QuestionIsCompleted = "setTimeout(function(){{location='{0}';}}, 2000)";

		/// <summary>
		/// - 0: behaviorid
		/// </summary>
		public const string StopSpeachReco = "var obj_behavior = $find('{0}');obj_behavior.inactive();";

		public const string PauseFreeDialogueAudio = "sp_pause_free_dialog()";

		public const string StopFreeDialogueAudio = "sp_stop_free_dialog()";
	}
}
