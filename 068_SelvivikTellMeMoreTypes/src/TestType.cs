namespace Selvivik.TellMeMore.Types
{
	public enum TestType
	{
		ProficiencyTest = 0,
		LevelTest = 1,
		ProgressionTest = 2
	}
}
