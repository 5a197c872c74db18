/*
 * Word-order item states, including hidden, disabled and disabled-correct, plus None.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum WordOrderItemState
    {
        None,
        Initial,
        Correct,
        Wrong,
        Hidden,
        Disabled,
        DisabledCorrect
    }
}
