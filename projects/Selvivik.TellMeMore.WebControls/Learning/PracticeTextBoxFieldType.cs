/*
 * Names the parts of a practice text box, from the input to the keyboard.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    public enum PracticeTextBoxFieldType
    {
        Control,
        TextBox,
        CorrectAnswer,
        Mistake,
        CorrectionButton,
        SolutionButton,
        Analysis,
        Keyboard
    }
}
