/*
 * Display states of a word item: initial, good, bad or neutral.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
	public enum WordItemState
	{
        Initial,
        Good, 
        Bad, 
        Neutral
	}
}
