/*
 * Internal string constants used as state keys for the translation, the answer list items and the
 * selected value.
 */
namespace Selvivik.TellMeMore.WebControls.Learning
{
    internal struct StateName
    {
        public const string Translation = "Tanslation";
        public const string Items = "AnswerListBoxItems";
        public const string SelectedValue = "SelectedValue";
    }
}
