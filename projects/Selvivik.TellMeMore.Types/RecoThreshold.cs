namespace Selvivik.TellMeMore.Types
{
	/// <summary>
	/// InvalidRecoThresholdException reports Easy through VeryHard as the valid range. LowestScore
	/// and HighestScore lie outside that range.
	/// </summary>
	public enum RecoThreshold
	{
		LowestScore = 0,
		Easy = 3,
		Normal = 4,
		Hard = 5,
		VeryHard = 6,
		HighestScore = 7,
		// Bounds of a recognition score, as the score range checks name them.
		MinValue = LowestScore,
		MaxValue = HighestScore,
		NoRecognition = LowestScore,
		GoodPhoneme = HighestScore,
	}
}
