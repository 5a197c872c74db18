/*
 * Serializable progress states of a practice text box, from initial to finished.
 */
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [Serializable]
    public enum PracticeTextBoxStateType
    {
        Initial,
        Dirty,
        Wrong,
        Correct,
        Finished,        
    }
}
