/*
 * Chooses whether crosswords show translations or play audio.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
	public enum CrosswordsDisplayMode
	{
        CrosswordTranslation,
        CrosswordAudioDiffusion
	}
}
