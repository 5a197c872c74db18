/*
 * Numbers test kinds, with unused numbers between members; the default 0 is ProficiencyTest.
 */
namespace Selvivik.TellMeMore.Types
{
	public enum TestType
	{
		ProficiencyTest = 0,
		LevelTest = 1,
		ProgressionTest = 2,
		CLT = 5,
		CourseLevelTest = 6,
		Level = 8,
		SDL = 10,
	}
}
