/*
 * Tells whether guided mode runs as a sequence or as a learning path.
 */
namespace Selvivik.TellMeMore.WebControls
{
    public enum GuidedModeType
    {
        Sequence,
        LearningPath
    }
}
