/*
 * Workshop categories: cultural, grammar, listening, speaking, vocabulary and writing.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum WorkshopMode
    {
        Cultural,
        Grammar,
        Listening,
        Speaking,
        Vocabulary,
        Writing
    }
}
