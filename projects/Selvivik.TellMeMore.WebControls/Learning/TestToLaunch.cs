/*
 * Selects which test to launch; None means no test.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum TestToLaunch
    {
        LevelTest,
        ProgressionTest,
        CertificationTest,
        None
    }
}
