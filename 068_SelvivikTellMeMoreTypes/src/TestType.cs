namespace Selvivik.TellMeMore.Types
{
	public enum TestType
	{
		ProficiencyTest = 0,
		LevelTest = 1,
		ProgressionTest = 2,
		ASSESSMENT_BEGIN_LEVEL = 3,
		ASSESSMENT_END_LEVEL = 4,
		CLT = 5,
		CourseLevelTest = 6,
		ExamineTest = 7,
		Level = 8,
		PROFICIENCY = 9,
		SDL = 10,
	}
}
