/*
 * Learning modes: free, free by theme, guided, and guided by lesson.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum ModeType
    { 
        FreeMode,
        FreeModeTheme,
        GuidedMode,
        GuidedModeLesson
    }
}
