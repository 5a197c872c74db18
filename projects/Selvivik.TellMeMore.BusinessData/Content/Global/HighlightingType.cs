/*
 * Lists the kinds of highlighting a text span can carry; the Serializable mark lets the values
 * travel inside serialized content.
 */
using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    [Serializable]
    public enum HighlightingType
    {
        /// <summary>
        /// Undefined is the zero value.
        /// </summary>
        Undefined,

        Phonetic,

        Keyword,

        ReliefHighlight,

        InformativeHighlight,
        Body,
        Bold,
        Italic,
        Mouth,
        PartOfPhrase,
        Proper,
        TextTransformation,
    }
}
