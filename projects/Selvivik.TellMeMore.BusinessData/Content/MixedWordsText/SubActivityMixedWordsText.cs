using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.MixedWords;

namespace Selvivik.TellMeMore.BusinessData.Content.MixedWordsText
{
    /// <summary>
    /// TMM Activity MixedWords type SubActivity
    /// </summary>
    /// <remarks>
    /// Content :
    ///     - the grid of letters that will be used in exercise interface, given to the user
    ///     - the list of words that should be used in the exercise
    /// </remarks>
    [DataContract]
    public class SubActivityMixedWordsText : SubActivityMixedWords
    {
    }
}
