/*
 * Serializable names for the parts of an answer list box panel, such as the item text, the audio
 * buttons and the computer answers.
 */
using System;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [Serializable]
    public enum AnswerListBoxPanelFieldType
    {
        Control,
        Item,
        RadioButton,
        ItemText,
        ItemTextFocused,
        AudioButton,
        AudioMenuButton,
        TransButton,
        AudioMenu,
        ComputerAnswerItem,
        ComputerAnswerText
    }
}
