/*
 * Kinds of external URLs: updates, three tests, then each test's result page.
 */
using System;

namespace Selvivik.TellMeMore.Web.Common
{
    [Serializable]
    public enum SpecificUrlType
    {
        Updates,
        LevelTest,
        ProgressionTest,
        ProficiencyTest,
        LevelTestResult,
        ProgressionTestResult,
        ProficiencyTestResult
    }
}
