/*
 * Chooses whether mixed words appear as text or as audio.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum MixedWordsDisplayMode
    {
        MixedWordsText,
        MixedWordsAudioDiffusion
    }
}
