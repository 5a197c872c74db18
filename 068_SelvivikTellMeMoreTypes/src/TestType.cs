namespace Selvivik.TellMeMore.Types
{
	public enum TestType
	{
		ProficiencyTest = 0,
		LevelTest = 1,
		ProgressionTest = 2,
		ASSESSMENT_BEGIN_LEVEL = LevelTest,
		ASSESSMENT_END_LEVEL = ProgressionTest,
		CLT = 5,
		CourseLevelTest = 6,
		ExamineTest = ProficiencyTest,
		Level = 8,
		PROFICIENCY = ProficiencyTest,
		SDL = 10,
	}
}
