/*
 * Serializable states of an answer list item: initial, solution, good, bad or not selected.
 */
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [Serializable]
    public enum AnswerListItemStateType
    {
        Initial,
        SolutionSelected,
        GoodSelected,
        BadSelected,
        NotSelected
    }
}
