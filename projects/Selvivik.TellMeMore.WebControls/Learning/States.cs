using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// States of a fill-in-the-blanks item and of its panel, read from their State value when the
    /// classes are chosen. The order follows the site's FillInTheBlanksItemState (Initial, Wrong,
    /// Correct, Finished) and FillInTheBlanksPanelState values.
    /// </summary>
    [Serializable]
    public enum States
    {
        State_AUC_USERINSERTING_ANSWERSET,
        State_AUC_CHECK_WRONG,
        State_AUC_CHECK_CORRECT,
        State_AUC_EXIT
    }
}
